namespace PELVOZA.CAT
{
    public partial class editcatmember
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
