/*
 * Signs a member out by clearing the UserName, UserID and UserRole session keys and
 * script-redirecting to Default.aspx. The header master then sends later page loads back to
 * sign-in.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA
{
    public class logout : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {
            Session["UserName"] = null;
            Session["UserID"] = null;
            Session["UserRole"] = null;

            Response.Write("<script>window.location.href='Default.aspx'</script>");
        }
        }
}
