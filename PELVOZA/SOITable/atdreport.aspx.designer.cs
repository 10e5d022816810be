using System.Security.Policy;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Printing;

namespace PELVOZA.SOITable
{
    public partial class atdreport : System.Web.UI.Page
    {
        /// <summary>
        /// Bound to the page's single server-side form; other partial parts use it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
