namespace PELVOZA.SOITable
{
    public partial class savebuild
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
