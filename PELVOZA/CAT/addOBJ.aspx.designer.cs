namespace PELVOZA.CAT
{
    public partial class addOBJ
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
