namespace PELVOZA.admin.smartsheet
{
    public partial class editstatus
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
