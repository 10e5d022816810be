namespace PELVOZA.admin.smartsheet
{
    public partial class deletephase
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
