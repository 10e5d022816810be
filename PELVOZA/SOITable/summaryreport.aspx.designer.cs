namespace PELVOZA.SOITable
{
    public partial class summaryreport : System.Web.UI.Page
    {
        /// <summary>
        /// Field for the page's server form; matches the markup control id.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
