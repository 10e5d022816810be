namespace PELVOZA.smartsheet
{
    public partial class assignto
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
