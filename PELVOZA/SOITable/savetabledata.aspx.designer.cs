namespace PELVOZA.SOITable
{
    public partial class savetabledata
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
