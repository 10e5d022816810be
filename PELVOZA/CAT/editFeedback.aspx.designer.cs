namespace PELVOZA.CAT
{
    public partial class editFeedback
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
