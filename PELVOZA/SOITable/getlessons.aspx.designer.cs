namespace PELVOZA.SOITable
{
    public partial class getlessons
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
