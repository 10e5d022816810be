namespace PELVOZA.admin.smartsheet
{
    public partial class addtask
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
