namespace PELVOZA.SOITable
{
    public partial class importSOITemplatedata
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
