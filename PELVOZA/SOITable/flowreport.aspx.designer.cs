namespace PELVOZA.SOITable
{
    public partial class flowreport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
