namespace PELVOZA.admin
{
    public partial class completebugreport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
