namespace PELVOZA.smartsheet
{
    public partial class completetask
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
