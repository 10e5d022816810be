namespace PELVOZA.smartsheet
{
    public partial class starttask
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
