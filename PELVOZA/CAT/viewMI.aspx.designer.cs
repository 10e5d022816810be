namespace PELVOZA.CAT
{
    public partial class viewMI
    {
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
