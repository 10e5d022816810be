using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Web.Configuration;

using System.Data.SqlClient;

using System.Data.Sql;

namespace PELVOZA.CAT.Reports
{
    public partial class AuditReport1 : System.Web.UI.Page
    {

    }
}
