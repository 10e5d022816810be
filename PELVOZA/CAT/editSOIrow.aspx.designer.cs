namespace PELVOZA.CAT
{
    public partial class editSOIrow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
