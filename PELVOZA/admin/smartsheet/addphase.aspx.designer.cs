namespace PELVOZA.admin.smartsheet
{
    public partial class addphase
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
