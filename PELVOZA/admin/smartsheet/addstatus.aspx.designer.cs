namespace PELVOZA.admin.smartsheet
{
    public partial class addstatus
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
