/*
 * Code-behind for a page whose only member is an empty constructor.
 */
using System.Web;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.SOITable
{
    public partial class atdreport : System.Web.UI.Page
    {
        public atdreport()
        {

        }
    }
}
