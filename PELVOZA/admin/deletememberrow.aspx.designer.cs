namespace PELVOZA.admin
{
    public partial class deletememberrow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
