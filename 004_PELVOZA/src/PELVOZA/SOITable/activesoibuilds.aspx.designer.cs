namespace PELVOZA.SOITable {
    
    
    public partial class activesoibuilds {
        
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
