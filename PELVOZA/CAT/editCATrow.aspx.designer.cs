namespace PELVOZA.CAT
{
    public partial class editCATrow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
