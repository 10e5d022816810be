/*
 * Plain data holder for one feedback record. Each numeric id is paired with a display string:
 * lessid with lessname, feedbacktypeid with feedbacktype, tcpid with tcpname. Dates and answers
 * are kept as text, and the class has no behavior of its own.
 */
namespace PELVOZA.CAT
{
    public class feedback
    {
        public int Id { get; set; }
        public int lessid { get; set; }
        public string lessname { get; set; }
        public string feedback_date { get; set; }
        public int feedbacktypeid { get; set; }
        public string feedbacktype { get; set; }
        public string comments { get; set; }
        public int tcpid { get; set; }
        public string tcpname { get; set; }
        public string mediaIKU { get; set; }
        public string duration_rxn { get; set; }
        public string duration_sugg { get; set; }
        /// <summary>
        /// The *_rxn properties are all strings with no defaults, so an answer that was never set
        /// reads as null.
        /// </summary>
        public string content_rxn { get; set; }
        public string flow_rxn { get; set; }
        public string functlty_rxn { get; set; }
        public string inc_know_rxn { get; set; }
        public string sense_rxn { get; set; }
        public string objectvs_rxn { get; set; }
        public string accuracy_rxn { get; set; }
        public string engaging_rxn { get; set; }
        public string needs_mm_rxn { get; set; }
        public string needs_ui_rxn { get; set; }
        public string issues_rxn { get; set; }
        public string sg_used_rxn { get; set; }
        public string sg_value_rxn { get; set; }
        public string ci_style_rxn { get; set; }
        public string ppt_value_rxn { get; set; }
        public string ppt_fit_rxn { get; set; }
        public string ppt_amt_rxn { get; set; }
        public string format_rxn { get; set; }
        public string need_aids_rxn { get; set; }
    }
}
