namespace PELVOZA.CAT
{
    public partial class addPublication
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
