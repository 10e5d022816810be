namespace PELVOZA.CAT
{
    public partial class deleteitem
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
