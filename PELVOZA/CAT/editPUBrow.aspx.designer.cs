namespace PELVOZA.CAT
{
    public partial class editPUBrow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
