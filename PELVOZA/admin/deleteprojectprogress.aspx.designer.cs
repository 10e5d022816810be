namespace PELVOZA.admin
{
    public partial class deleteprojectprogress
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
