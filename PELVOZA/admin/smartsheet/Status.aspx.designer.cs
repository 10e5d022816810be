namespace PELVOZA.admin.smartsheet
{
    public partial class Status
    {
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
