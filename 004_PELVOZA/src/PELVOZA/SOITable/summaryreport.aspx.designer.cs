namespace PELVOZA.SOITable {
    
    
    public partial class summaryreport {
        
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
