namespace PELVOZA.admin.sqlcommand
{
    public partial class sqlcommandcenter
    {
        protected global::System.Web.UI.WebControls.TextBox QueryTextArea;

        protected global::System.Web.UI.WebControls.Button querybutton;

        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
