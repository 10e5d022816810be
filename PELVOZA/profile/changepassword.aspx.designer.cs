namespace PELVOZA.profile
{
    public partial class changepassword
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
