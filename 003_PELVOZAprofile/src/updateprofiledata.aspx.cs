/*
 * Page code-behind with an empty load handler, so nothing runs on load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.profile
{
    public partial class updateprofiledata : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
