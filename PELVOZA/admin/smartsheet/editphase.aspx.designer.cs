namespace PELVOZA.admin.smartsheet
{
    public partial class editphase
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
