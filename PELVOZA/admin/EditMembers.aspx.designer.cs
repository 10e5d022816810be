namespace PELVOZA.admin
{
    public partial class EditMembers
    {
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
