namespace PELVOZA.SOITable
{
    public partial class newsoitable
    {
        protected global::System.Web.UI.WebControls.Label Label3;
    }
}
