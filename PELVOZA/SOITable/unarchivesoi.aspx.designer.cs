namespace PELVOZA.SOITable
{
    public partial class unarchivesoi
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
