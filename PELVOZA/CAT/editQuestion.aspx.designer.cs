namespace PELVOZA.CAT
{
    public partial class editQuestion
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
