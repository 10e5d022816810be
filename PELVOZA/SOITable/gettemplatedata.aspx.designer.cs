namespace PELVOZA.SOITable
{
    public partial class gettemplatedata
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
