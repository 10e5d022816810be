namespace PELVOZA.SOITable
{
    public partial class getmediatype
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
