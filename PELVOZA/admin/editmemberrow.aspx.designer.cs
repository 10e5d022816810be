namespace PELVOZA.admin
{
    public partial class editmemberrow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
