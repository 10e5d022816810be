namespace PELVOZA.CAT
{
    public partial class deletefeedback
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
