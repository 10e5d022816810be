/*
 * Shows the subject of the client certificate sent with the request in a browser alert by writing
 * its text into a script. No parsing of the subject takes place here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA
{
    public class detectcacid : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {
            System.Web.HttpClientCertificate cert = Request.ClientCertificate;
            string issuer = cert.Subject.ToString();
            Response.Write("<script>alert('CAC Id: " + issuer + "') </script>");
        }

                       
    }
}
