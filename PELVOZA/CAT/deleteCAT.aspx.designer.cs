namespace PELVOZA.CAT
{
    public partial class deleteCAT
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
