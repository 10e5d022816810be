namespace PELVOZA.admin
{
    public partial class addcatadminrow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
