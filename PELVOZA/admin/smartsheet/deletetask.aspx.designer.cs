namespace PELVOZA.admin.smartsheet
{
    public partial class deletetask
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
