namespace PELVOZA.smartsheet
{
    public partial class addmember
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
