namespace PELVOZA.CAT.Reports
{
    public partial class Reports
    {
        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.Label Label3;

        protected global::System.Web.UI.WebControls.Label Label5;

        protected global::System.Web.UI.WebControls.Label Label6;

        protected global::System.Web.UI.WebControls.Label Label4;

        protected global::System.Web.UI.WebControls.Label Label7;
    }
}
