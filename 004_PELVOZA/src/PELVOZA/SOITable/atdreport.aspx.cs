/*
 * Web Forms code-behind whose empty load handler adds nothing, so the page renders only its markup
 * inside form1.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.SOITable
{
    public partial class atdreport : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
