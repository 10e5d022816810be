namespace PELVOZA.CAT
{
    public partial class importMIdata
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
