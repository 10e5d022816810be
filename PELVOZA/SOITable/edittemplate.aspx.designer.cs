namespace PELVOZA.SOITable
{
    public partial class edittemplate
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
