namespace PELVOZA.admin.announcements
{
    public partial class editannouncement
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
