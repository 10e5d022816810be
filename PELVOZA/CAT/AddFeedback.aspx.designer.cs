namespace PELVOZA.CAT
{
    public partial class AddFeedback
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
