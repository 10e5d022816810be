namespace PELVOZA.CAT
{
    public partial class addMI
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
