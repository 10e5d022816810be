namespace PELVOZA.admin.smartsheet
{
    public partial class Tasks
    {
        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.Label Label3;
    }
}
