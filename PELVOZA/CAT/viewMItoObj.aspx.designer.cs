namespace PELVOZA.CAT
{
    public partial class viewMItoObj
    {
        protected global::System.Web.UI.WebControls.Label Label3;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.Label Label4;

        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
