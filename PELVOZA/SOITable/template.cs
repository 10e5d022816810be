/*
 * A property bag for one lesson row: integer ID, ROW, REVIEW and DAY, plus string fields for the
 * lesson, duration, briefings, mission count, the four role flags with their prerequisites, and a
 * prerequisite list per role.
 */
namespace PELVOZA.SOITable
{
    public class template
    {
        public int ID { get; set; }
        public int ROW { get; set; }
        /// <summary>
        /// DAYSTRING holds the day as text, while DAY near the end is an int, so a row can carry
        /// both forms.
        /// </summary>
        public string DAYSTRING { get; set; }
        public string LESSON { get; set; }
        public string DURATION { get; set; }
        public string PREBRIEF { get; set; }
        public string POSTBRIEF { get; set; }
        public string NUM_MISSIONS { get; set; }
        public string PILOT { get; set; }
        public string PILOT_PREREQS { get; set; }
        public string CSO { get; set; }
        public string CSO_PREREQS { get; set; }
        public string SMA { get; set; }
        public string SMA_PREREQS { get; set; }
        public string LM { get; set; }
        public string LM_PREREQS { get; set; }
        public string LESSID { get; set; }
        public string PILOT_PREREQ_LIST { get; set; }
        public string CSO_PREREQ_LIST { get; set; }
        public string SMA_PREREQ_LIST { get; set; }
        public string LM_PREREQ_LIST { get; set; }
        public int REVIEW { get; set; }
        public int DAY { get; set; }

    }
}
