namespace PELVOZA.CAT
{
    public partial class removeMIfromObj
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
