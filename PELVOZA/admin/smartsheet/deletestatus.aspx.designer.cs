namespace PELVOZA.admin.smartsheet
{
    public partial class deletestatus
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
