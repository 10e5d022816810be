namespace PELVOZA.CAT
{
    public partial class UpdateLesson
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
