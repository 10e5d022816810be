namespace PELVOZA.admin
{
    public partial class addadminrow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
