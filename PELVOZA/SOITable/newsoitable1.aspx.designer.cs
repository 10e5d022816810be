namespace PELVOZA.SOITable
{
    public partial class newsoitable1
    {
        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.Label Label12;

        protected global::System.Web.UI.HtmlControls.HtmlInputText rowindex;

        protected global::System.Web.UI.HtmlControls.HtmlInputText newrow;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.Label Label3;

        protected global::System.Web.UI.WebControls.Label Label4;

        protected global::System.Web.UI.WebControls.Label Label5;

        protected global::System.Web.UI.WebControls.Label Label6;

        protected global::System.Web.UI.WebControls.Label Label7;

        protected global::System.Web.UI.WebControls.Label Label8;

        protected global::System.Web.UI.WebControls.Label Label9;

        protected global::System.Web.UI.WebControls.Label Label10;

        protected global::System.Web.UI.WebControls.Label Label11;
    }
}
