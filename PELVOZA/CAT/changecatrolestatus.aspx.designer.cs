namespace PELVOZA.CAT
{
    public partial class changecatrolestatus
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
