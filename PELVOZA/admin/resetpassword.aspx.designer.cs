namespace PELVOZA.admin
{
    public partial class resetpassword
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
