namespace PELVOZA.calendar
{
    public partial class showeventdata
    {
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label Label2;
    }
}
