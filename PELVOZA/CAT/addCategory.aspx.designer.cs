namespace PELVOZA.CAT
{
    public partial class addCategory
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
