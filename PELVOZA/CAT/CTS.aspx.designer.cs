namespace PELVOZA.CAT
{
    public partial class CTS
    {
        protected global::System.Web.UI.WebControls.Label Label3;

        protected global::System.Web.UI.WebControls.Label Label4;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.Label Label5;

        protected global::System.Web.UI.WebControls.Label Label2;
    }
}
