/*
 * Lets a signed-in user replace their profile image. Page_Load sends anyone without a UserID in
 * session to login. Save decodes a base64 image from a hidden field, stores it through BLL_Cuenta
 * with the session user id, and reports the result in Alert.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL_SYNOLOR;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;

namespace PELVOZA.profile
{
    public partial class Profile : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserID"] == null)
            {
                Response.Redirect("~/core/login.aspx");
            }

        }

        protected void Save(object sender, EventArgs e)
        {
            from = Session["User"].ToString();
            Boolean perfilok = false;
            Alert = "";
            // An empty hidden field leaves Alert empty and makes no update.
            if (!string.IsNullOrEmpty(hfImageData.Value))
            {
                // Only the text after the first comma is decoded, so "data:image/png;base64,AAAA"
                // yields the image bytes; a value with no comma throws.
                var bytes = Convert.FromBase64String(hfImageData.Value.Split(',')[1]);



                int userid = Convert.ToInt32(Session["UserID"]);


                BLL_Cuenta Obj = new BLL_Cuenta();
                perfilok = Obj.UpdateProfile(bytes, userid);

                if (perfilok)
                {
                    Alert = "Profile was updated";
                }
                else
                {
                    Alert = "We can't update your profile";
                }
            }
        }


    }
}
