namespace PELVOZA.admin.announcements
{
    public partial class deleteannouncement
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
