namespace PELVOZA.SOITable
{
    public partial class getbuilddata
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
