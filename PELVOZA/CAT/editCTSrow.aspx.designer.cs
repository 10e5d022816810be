namespace PELVOZA.CAT
{
    public partial class editCTSrow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
