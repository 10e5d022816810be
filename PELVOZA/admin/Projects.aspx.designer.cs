namespace PELVOZA.admin
{
    public partial class Projects
    {
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
