namespace PELVOZA.CAT
{
    public partial class removepub
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
