namespace PELVOZA.CAT
{
    public partial class addMItoSOI
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
