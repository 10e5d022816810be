namespace PELVOZA.CAT.Reports
{
    public partial class PubReport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
