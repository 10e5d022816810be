namespace PELVOZA.SOITable
{
    public partial class savebuildastemplate
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
