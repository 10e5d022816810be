namespace PELVOZA.CAT
{
    public partial class editMIrow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
