namespace PELVOZA.CAT
{
    public partial class editOBJrow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
