namespace PELVOZA.CAT
{
    public partial class addMItoObj
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
