/*
 * Holds a publication's number, name, lessons text, count and id as settable properties, with no
 * logic of its own.
 */
using System.Web;

namespace PELVOZA.CAT
{
    public class duppublications
    {
        public string PUBNUMBER { get; set; }
        public string PUBNAME { get; set; }
        public string LESSONS { get; set; }
        public int PUBCOUNT { get; set; }
       public int Id { get; set; }

    }
}
