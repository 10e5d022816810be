namespace PELVOZA.admin.smartsheet
{
    public partial class Phases
    {
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
