namespace PELVOZA.SOITable
{
    public partial class deletetemplate
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
