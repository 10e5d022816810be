namespace PELVOZA.CAT
{
    public partial class deleteLesson
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
