namespace PELVOZA.CAT
{
    public partial class deleteSOI
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
