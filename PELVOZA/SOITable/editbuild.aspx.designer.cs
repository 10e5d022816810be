namespace PELVOZA.SOITable
{
    public partial class editbuild
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
