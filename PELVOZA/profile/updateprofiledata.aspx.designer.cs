namespace PELVOZA.profile
{
    public partial class updateprofiledata
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
