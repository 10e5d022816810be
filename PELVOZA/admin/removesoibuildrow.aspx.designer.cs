namespace PELVOZA.admin
{
    public partial class removesoibuildrow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
