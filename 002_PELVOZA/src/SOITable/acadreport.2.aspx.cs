using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.SOITable
{
    public partial class acadreport : System.Web.UI.Page
    {
    }
}
