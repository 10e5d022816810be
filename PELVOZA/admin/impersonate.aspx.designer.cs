namespace PELVOZA.admin
{
    public partial class impersonate
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
