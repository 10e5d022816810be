namespace PELVOZA.admin.smartsheet
{
    public partial class edittask
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
