namespace PELVOZA.CAT
{
    public partial class ExportFeedbackReports
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
