namespace PELVOZA.SOITable
{
    public partial class editlesson
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
