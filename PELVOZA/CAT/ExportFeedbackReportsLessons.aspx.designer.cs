namespace PELVOZA.CAT
{
    public partial class ExportFeedbackReportsLessons
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
