namespace PELVOZA.CAT
{
    public partial class editPublication
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
