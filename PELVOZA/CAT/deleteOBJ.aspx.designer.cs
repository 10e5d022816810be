namespace PELVOZA.CAT
{
    public partial class deleteOBJ
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
