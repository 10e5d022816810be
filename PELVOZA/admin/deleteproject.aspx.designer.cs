namespace PELVOZA.admin
{
    public partial class deleteproject
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
