/*
 * Declares the server-side HTML form field of an ASP.NET page.
 */
using iText.Kernel.Geom;
using System.Data.SqlClient;
using System.Web.UI;

namespace PELVOZA.SOITable
{
    public partial class flyreport : Page
    {
        /// <summary>
        /// Protected so the page's other partial parts can reach it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
