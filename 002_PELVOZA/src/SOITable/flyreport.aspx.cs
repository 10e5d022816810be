using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.DynamicData;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;

namespace PELVOZA.SOITable
{
    public partial class flyreport : System.Web.UI.Page
    {
    }
}
