namespace PELVOZA.SOITable
{
    public partial class savetemplate
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
