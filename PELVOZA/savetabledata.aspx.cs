/*
 * Echoes the values query-string parameter back as HTML-encoded text, so any markup in it shows as
 * literal characters instead of rendering.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace PELVOZA
{
    public class savetabledata : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {
            string loginidold = Request.QueryString["values"];
            Response.Write(HttpUtility.HtmlEncode(loginidold));

        }
    }
}
