namespace PELVOZA.smartsheet
{
    public partial class addresource
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
