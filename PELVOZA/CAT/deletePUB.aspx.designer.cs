namespace PELVOZA.CAT
{
    public partial class deletePUB
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
