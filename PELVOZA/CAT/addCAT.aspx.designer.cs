namespace PELVOZA.CAT
{
    public partial class addCAT
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
