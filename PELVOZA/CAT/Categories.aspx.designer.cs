namespace PELVOZA.CAT
{
    public partial class Categories
    {
        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
