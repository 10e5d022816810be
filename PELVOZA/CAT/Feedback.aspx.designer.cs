namespace PELVOZA.CAT
{
    public partial class Feedback
    {
        protected global::System.Web.UI.WebControls.Label buttonsHtml;
        protected global::System.Web.UI.WebControls.Label lessidOpts;
        protected global::System.Web.UI.WebControls.Label fbtypeOpts;
        protected global::System.Web.UI.WebControls.Label durationRxnOpts;
        protected global::System.Web.UI.WebControls.Label contentRxnOpts;
        protected global::System.Web.UI.WebControls.Label flowRxnOpts;
        protected global::System.Web.UI.WebControls.Label functltyRxnOpts;
        protected global::System.Web.UI.WebControls.Label incKnowRxnOpts;
        protected global::System.Web.UI.WebControls.Label senseRxnOpts;
        protected global::System.Web.UI.WebControls.Label objvsRxnOpts;
        protected global::System.Web.UI.WebControls.Label accurRxnOpts;
        protected global::System.Web.UI.WebControls.Label engageRxnOpts;
        protected global::System.Web.UI.WebControls.Label needsMMRxnOpts;
        protected global::System.Web.UI.WebControls.Label needsUIRxnOpts;
        protected global::System.Web.UI.WebControls.Label issuesRxnOpts;
        protected global::System.Web.UI.WebControls.Label sgUsedRxnOpts;
        protected global::System.Web.UI.WebControls.Label sgValueRxnOpts;
        protected global::System.Web.UI.WebControls.Label ciStyleRxnOpts;
        protected global::System.Web.UI.WebControls.Label pptValueRxnOpts;
        protected global::System.Web.UI.WebControls.Label pptFitRxnOpts;
        protected global::System.Web.UI.WebControls.Label pptAmtRxnOpts;
        protected global::System.Web.UI.WebControls.Label formatRxnOpts;
        protected global::System.Web.UI.WebControls.Label needAidsRxnOpts;
    }
}
