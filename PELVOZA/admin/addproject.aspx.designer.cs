namespace PELVOZA.admin
{
    public partial class addproject
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
