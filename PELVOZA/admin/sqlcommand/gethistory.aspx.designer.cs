namespace PELVOZA.admin.sqlcommand
{
    public partial class gethistory
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
