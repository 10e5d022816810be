namespace PELVOZA.CAT
{
    public partial class delLesson
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
