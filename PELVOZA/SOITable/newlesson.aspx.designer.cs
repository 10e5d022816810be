namespace PELVOZA.SOITable
{
    public partial class newlesson
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
