namespace PELVOZA.SOITable
{
    public partial class deletelesson
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
