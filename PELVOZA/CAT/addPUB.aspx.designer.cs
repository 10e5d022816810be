namespace PELVOZA.CAT
{
    public partial class addPUB
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
