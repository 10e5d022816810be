using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PELVOZA.profile
{
    public partial class changepassword : System.Web.UI.Page
    {
    }
}
