namespace PELVOZA.CAT
{
    public partial class ExportReviewReportsLessons
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
