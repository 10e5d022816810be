namespace PELVOZA.CAT
{
    public partial class removeMIfromSOI
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
