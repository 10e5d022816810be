/*
 * Plain data holder for one lesson. Its property names follow the LESSON columns that NewLesson
 * inserts, plus pairs of display text and *NUMBER values. Everything except Id and LESSID is a
 * string, so dates, flags and numbers are carried as text.
 */
namespace PELVOZA.CAT
{
    public class lessons
    {
        public int Id { get; set; }
        public int LESSID { get; set; }
        public string LESSNUMBER { get; set; }
        public string LESSTITLE { get; set; }
        public string REV { get; set; }
        public string REVDATE { get; set; }
        public string MEDIA { get; set; }
        public string SUBTYPE { get; set; }
        public string FEADATE { get; set; }
        public string LESS_STATUS { get; set; }
        public string LESS_CLASSIFICATION { get; set; }
        public string ICWL { get; set; }
        public string MP { get; set; }
        public string LESSNOTE { get; set; }
        public string MESL { get; set; }
        public string Airframes { get; set; }
        public string PRIMARY_INSTRUCTOR { get; set; }
        public string ALTERNATE_INSTRUCTOR { get; set; }
        /// <summary>
        /// AC130J has a property here although the LESSON insert in NewLesson writes no AC130J
        /// column.
        /// </summary>
        public string AC130J { get; set; }
        public string HC130J { get; set; }
        public string MC130J { get; set; }
        public string UH1N { get; set; }
        public string HH60 { get; set; }
        public string CV22 { get; set; }
        public string FTRUCKER { get; set; }
        /// <summary>
        /// Each *NUMBER property pairs with the text property of the same stem above, such as REV
        /// with REVNUMBER or MEDIA with MEDIANUMBER.
        /// </summary>
        public string REVNUMBER { get; set; }
        public string MEDIANUMBER { get; set; }
        public string SUBTYPENUMBER { get; set; }
        public string STATUSNUMBER { get; set; }
        public string CLASSNUMBER { get; set; }
        public string MPNUMBER { get; set; }
        public string PRIMARY_INSTRUCTOR_NUMBER { get; set; }
        public string ALTERNATE_INSTRUCTOR_NUMBER { get; set; }
    }
}
