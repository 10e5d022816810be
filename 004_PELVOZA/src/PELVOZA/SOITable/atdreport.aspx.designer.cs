namespace PELVOZA.SOITable {
    
    
    public partial class atdreport {
        
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
