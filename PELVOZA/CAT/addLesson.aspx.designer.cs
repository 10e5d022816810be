namespace PELVOZA.CAT
{
    public partial class addLesson
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
