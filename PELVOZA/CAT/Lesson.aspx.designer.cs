namespace PELVOZA.CAT
{
	public partial class Lesson
	{
		protected global::System.Web.UI.WebControls.Label Label1;
		protected global::System.Web.UI.WebControls.Label Label11;
		protected global::System.Web.UI.WebControls.Label Label2;
		protected global::System.Web.UI.WebControls.Label Label12;
		protected global::System.Web.UI.WebControls.Label Label10;
		protected global::System.Web.UI.WebControls.Label Label3;
		protected global::System.Web.UI.WebControls.Label Label15;
		protected global::System.Web.UI.WebControls.Label Label4;
		protected global::System.Web.UI.WebControls.Label Label5;
		protected global::System.Web.UI.WebControls.Label Label16;
		protected global::System.Web.UI.WebControls.Label Label6;
		protected global::System.Web.UI.WebControls.Label Label17;
		protected global::System.Web.UI.WebControls.Label Label7;
		protected global::System.Web.UI.WebControls.Label Label13;
		protected global::System.Web.UI.WebControls.Label Label14;
		protected global::System.Web.UI.WebControls.Label Label8;
		protected global::System.Web.UI.WebControls.Label Label9;
	}
}
