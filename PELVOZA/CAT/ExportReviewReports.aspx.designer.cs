namespace PELVOZA.CAT
{
    public partial class ExportReviewReports
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
