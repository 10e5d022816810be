namespace PELVOZA.CAT
{
    public partial class addQuestion
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
