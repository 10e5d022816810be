namespace PELVOZA.admin
{
    public partial class addsoibuildrow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
