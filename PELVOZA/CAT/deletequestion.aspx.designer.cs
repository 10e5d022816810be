namespace PELVOZA.CAT
{
    public partial class deletequestion
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
