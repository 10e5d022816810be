namespace PELVOZA.CAT
{
    public partial class EditCTS
    {
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
