namespace PELVOZA.CAT
{
    public partial class addReview
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
