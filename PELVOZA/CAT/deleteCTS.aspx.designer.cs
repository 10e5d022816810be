namespace PELVOZA.CAT
{
    public partial class deleteCTS
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
