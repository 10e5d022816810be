namespace PELVOZA.admin.announcements
{
    public partial class announcements
    {
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
