namespace PELVOZA.CAT.Reports
{
    public partial class AuditReport2
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
