using System.Windows;
using System.Web.UI;

using System.Data.Common;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

using System.Web.Services;


using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Properties;
using iText.Layout.Borders;
using iText.Kernel.Colors;
using iText.Kernel.Geom;
using iText.IO.Font.Constants;
using iText.Kernel.Font;
using iText.Kernel.Events;
using iText.Kernel.Pdf.Action;

using System.Web;
using System.Net.Http;

using iText.IO.Font;
using System.Security.Policy;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;

using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Runtime.InteropServices.WindowsRuntime;

namespace PELVOZA.SOITable
{
    public partial class acadreport : System.Web.UI.Page
    {
        /// <summary>
        /// Web Forms binds this field to the server-side form whose ID is form1 in the page markup,
        /// so renaming either side alone breaks that link. It stays protected so the generated page
        /// class, which derives from this one, can assign it.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
