/*
 * Web Forms code-behind; Page_Load does nothing, leaving Label1 as markup sets it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.SOITable
{
    public partial class editsoitable_old : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
