using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace PELVOZA.CAT
{
    public class DbToWeb
    {
        private Dictionary<string, string> memberCache = new Dictionary<string, string>();
        private Dictionary<string, string> revCache = new Dictionary<string, string>();
        private Dictionary<string, int> airfrmIdCache = new Dictionary<string, int>();
        private List<string> airframeNameList = new List<string>();
        private Dictionary<string, string> rplCache = new Dictionary<string, string>();

        public string identifyMember(string memberId, string cs)
        {
            string memberIdentification = "";

            if (!string.IsNullOrEmpty(memberId))
            {
                // on first use, build a dictionary of all members and then do lookups for the rest of the time
                if (memberCache.Count == 0)
                {
                    //Connection string
                    SqlConnection sqlConn = new SqlConnection(cs);
                    sqlConn.Open();
                    SqlCommand cmd;
                    cmd = new SqlCommand("SELECT Id, firstname, lastname, username from members");
                    cmd.Connection = sqlConn;
                    SqlDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        string key = rdr["Id"].ToString();
                        string fname = rdr["firstname"].ToString();
                        string lname = rdr["lastname"].ToString();
                        string uname = rdr["username"].ToString();
                        memberCache.Add(key, lname + ", " + fname + " (" + uname + ")");
                    }
                    sqlConn.Dispose();
                }
                if (!memberCache.TryGetValue(memberId, out memberIdentification))
                {
                    memberIdentification = "";
                }
                return memberIdentification;
            }
            else
            {
                return "";
            }
        }

        public string getRevName(string revId, string cs)
        {
            string revName = "";
            if (!string.IsNullOrEmpty(revId))
            {
                // on first use, build a dictionary of all revs and then do lookups for the rest of the time
                if (revCache.Count == 0)
                {
                    //Connection string
                    SqlConnection sqlConn = new SqlConnection(cs);
                    sqlConn.Open();
                    SqlCommand cmd;
                    cmd = new SqlCommand("SELECT id, rev from REVIku");
                    cmd.Connection = sqlConn;
                    SqlDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        revCache.Add(rdr["id"].ToString(), rdr.GetString(1));
                    }
                    sqlConn.Dispose();
                }

                if (!revCache.TryGetValue(revId, out revName))
                {
                    revName = "BAD: " + revId;
                }
            }
            return revName;
        }

        public string interpretDate(string date)
        {
            if (string.IsNullOrEmpty(date))
            {
                return "";
            }

            if (date == "1/1/1900 12:00:00 AM")
            {
                date = "";
            }

            if (date != "")
            {
                date = DateTime.Parse(date).ToString("MM/dd/yyyy");
            }

            return date;
        }

        public string getRPLName(string rplId, string cs)
        {
            string rplName = "";
            if (!string.IsNullOrEmpty(rplId))
            {
                // on first use, build a dictionary of all RPLs and then do lookups for the rest of the time
                if (rplCache.Count == 0)
                {
                    //Connection string
                    SqlConnection sqlConn = new SqlConnection(cs);
                    sqlConn.Open();
                    SqlCommand cmd;
                    cmd = new SqlCommand("SELECT Id, RPL from RPLIku");
                    cmd.Connection = sqlConn;
                    SqlDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        rplCache.Add(rdr["Id"].ToString(), rdr["RPL"].ToString());
                    }
                    sqlConn.Dispose();
                }

                if (!rplCache.TryGetValue(rplId, out rplName))
                {
                    rplName = "BAD: " + rplId;
                }
            }
            return rplName;
        }

        // returns a list of airframe names that the Db knows about
        public string[] getAirframeNames(string cs)
        {
            if (airframeNameList.Count != 0)
            {
                return airframeNameList.ToArray();
            }
            else
            {
                return buildAirframeDictionary(cs);
            }
        }

        // returns the id for the given airframe (by name, or "label")
        public int getAirframeId(string name, string cs = "")
        {
            if (airfrmIdCache.Count == 0)
            {
                buildAirframeDictionary(cs);
            }
            return airfrmIdCache[name];
        }

        // returns the actual database column name for the given airframe (name or "label")
        public string getAirframeColumnName(string label)
        {
            string afColName = "";
            if (label == "Ft Rucker") {
                afColName = "FTRUCKER";
            } else {
                afColName = label;
            }
            return afColName;
        }

        // returns the bitmask value (1,2,4,8, etc) for the given airframe name
        public uint getAirframeFlagValue(string name, string cs = "")
        {
            int afId = getAirframeId(name, cs) - 1;

            uint afFlagValue = ((uint)1) << afId;

            return afFlagValue;
        }

        // afFlags is an arbitrary number with each bit in it representing a flag (1,2,4,8,...)

        public bool isApplicableAirframe(string name, uint afFlags, string cs = "")
        {
            uint afFlagValue = getAirframeFlagValue(name, cs);

            return ((afFlags & afFlagValue) != 0);
        }

        // based on the db, sets the private properties airfrmIdCache and airframeNameList
        // returns an array containing the names in airframeNameList

        private string[] buildAirframeDictionary(string cs)
        {
            //Connection string
            SqlConnection sqlConn = new SqlConnection(cs);
            sqlConn.Open();
            SqlCommand cmd;
            cmd = new SqlCommand("SELECT Id, AIRFRAME from AIRFRAMEIku WHERE seq IS NOT NULL ORDER BY seq");
            cmd.Connection = sqlConn;
            SqlDataReader rdr = cmd.ExecuteReader();
            while (rdr.Read())
            {
                int afId = rdr.GetInt32(0);
                string afName = rdr.GetString(1);
                airfrmIdCache.Add(afName, afId);
                airframeNameList.Add(afName);
            }
            sqlConn.Dispose();

            return airframeNameList.ToArray();
        }
    }
}
