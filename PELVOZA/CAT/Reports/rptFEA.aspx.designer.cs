namespace PELVOZA.CAT.Reports
{
    public partial class rptFEA
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
