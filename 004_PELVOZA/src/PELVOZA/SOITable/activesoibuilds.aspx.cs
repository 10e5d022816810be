/*
 * Web Forms code-behind whose load handler does nothing, leaving Label1 from the designer partial
 * as its markup sets it.
 */
using System;
using System.Data.OleDb;
using System.IO.Compression;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace PELVOZA.SOITable
{
    public partial class activesoibuilds : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
