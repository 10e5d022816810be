namespace PELVOZA.admin
{
    public partial class BugReports
    {
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
