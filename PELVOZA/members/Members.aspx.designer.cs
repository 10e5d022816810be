namespace PELVOZA.members
{
    public partial class Members
    {
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
