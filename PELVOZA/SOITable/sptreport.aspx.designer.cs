namespace PELVOZA.SOITable
{
    public partial class sptreport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
