namespace PELVOZA.admin
{
    public partial class editproject
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
