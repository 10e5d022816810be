/*
 * Plain data holder for one publication. Dates, revisions and LESSONS are strings, while PUBID and
 * Id are integers.
 */
namespace PELVOZA.CAT
{
    public class publications
    {
        public int PUBID { get; set; }
        public string PUBNUMBER { get; set; }
        public string PUBNAME { get; set; }
        public string PUBDATE { get; set; }
        public string REV { get; set; }
        public string LESSONS { get; set; }
        public string PUBREV { get; set; }
        public int Id { get; set; }
    }
}
