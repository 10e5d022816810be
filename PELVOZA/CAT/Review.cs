/*
 * Plain data holder for one review. lessid, instructorid, review_date and comments mirror Review
 * columns read in ReviewReports, and the name fields hold display text.
 */
namespace PELVOZA.CAT
{
    public class Review
    {
        public string lessname { get; set; }
        public string review_date { get; set; }
        public string instructorname { get; set; }
        public string last_change_date { get; set; }
        public string last_author_name { get; set; }
        public string comments { get; set; }
        public int lessid { get; set; }
        public int instructorid { get; set; }
        public int Id { get; set; }
    }
}
