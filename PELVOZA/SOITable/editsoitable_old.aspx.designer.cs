namespace PELVOZA.SOITable
{
    public partial class editsoitable_old
    {
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
