namespace PELVOZA.admin
{
    public partial class removecatadminrow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
