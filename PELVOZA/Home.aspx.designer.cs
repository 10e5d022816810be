namespace PELVOZA
{
    public partial class Home
    {
        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.Label Label2;
    }
}
