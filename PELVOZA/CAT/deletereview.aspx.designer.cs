namespace PELVOZA.CAT
{
    public partial class deletereview
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
