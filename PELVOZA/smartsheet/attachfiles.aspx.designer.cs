namespace PELVOZA.smartsheet
{
    public partial class attachfiles
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
