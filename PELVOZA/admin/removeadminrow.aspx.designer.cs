namespace PELVOZA.admin
{
    public partial class removeadminrow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
