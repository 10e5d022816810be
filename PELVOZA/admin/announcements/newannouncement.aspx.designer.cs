namespace PELVOZA.admin.announcements
{
    public partial class newannouncement
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
