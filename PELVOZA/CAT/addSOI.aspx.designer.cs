namespace PELVOZA.CAT
{
    public partial class addSOI
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
