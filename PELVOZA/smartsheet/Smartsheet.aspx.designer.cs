namespace PELVOZA.smartsheet
{
    public partial class Smartsheet
    {
        protected global::System.Web.UI.WebControls.Label WorkspacesLabel;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.Label Label2;
    }
}
