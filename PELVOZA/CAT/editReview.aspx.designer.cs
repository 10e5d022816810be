namespace PELVOZA.CAT
{
    public partial class editReview
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
