namespace PELVOZA.CAT
{
    public partial class addCTS
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
