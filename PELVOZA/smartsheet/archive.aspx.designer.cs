namespace PELVOZA.smartsheet
{
    public partial class archive
    {
        protected global::System.Web.UI.WebControls.Label TitleLabel;
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
