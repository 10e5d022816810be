namespace PELVOZA.CAT
{
    public partial class addcatmember
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
