using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Web.Configuration;
using System.Data.Sql;
using System.Data.SqlClient;
namespace PELVOZA.CAT.Reports
{
    public partial class AuditReport2 : System.Web.UI.Page
    {
    }
}
