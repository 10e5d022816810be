/*
 * Fills four labels with HTML fragments for viewing the MI records linked to one objective.
 * Page_Load first requires a session user and an objid. It builds SOI dropdown options for the
 * lesson named in lessid (Label2) and a read-only text area showing the objective (Label3). When
 * an SOIID other than the placeholder 0 is passed, it builds one table row per MI reached through
 * SOIMI and marks the rows already tied to the objective in SOIMI2OBJ (Label1). It adds add/remove
 * buttons (Label4) only for users whose catroles value is 1, 2 or 3. Each lookup opens its own
 * connection, and nested lookups open another while the outer reader stays open.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Web.UI;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;


namespace PELVOZA.CAT
{
    public partial class viewMItoObj : System.Web.UI.Page
    {
       
        protected void Page_Load(object sender, EventArgs e)
        {
           
            // Without a UserID in the session, an alert and a redirect script are written and the
            // method returns, so none of the labels is filled.
            if (Session["UserID"] == null)
            {
                Response.Write("<script>alert('Session Timeout')</script>");
                Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            string LESSID_value = Request.QueryString["lessid"];
            string objid_value = "";
            
            objid_value = Request.QueryString["objid"];
            
            // Only objid is required here. lessid and SOIID are read without a check, and a
            // missing SOIID skips the MI table and the buttons.
            if (String.IsNullOrEmpty(objid_value))
            {
                Response.Write("<script>alert('Error: Objective ID unknown!')</script>");
               Response.Write("<script>window.location.href='../Default.aspx'</script>");
                return;
            }
            
            string soiid_value = "";

            soiid_value = Request.QueryString["SOIID"];

            // Retrieve SOIs that belong to the selected Lesson
            string connStr = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;

            string selectSOIS = "";

            // The placeholder option has value '0'. This matches the "0" tested further down, so
            // choosing it shows no MI table.
            selectSOIS += "<option value='0'>Select SOI</option>";
            using (var conn = new SqlConnection(connStr))
            {
                conn.Open();

                // Each SOILESS row gives one SOIIDFK, which is looked up in SOI by the nested
                // query below. This yields one option per matching SOI row.
                SqlCommand qry = new SqlCommand("SELECT * from SOILESS where LESSIDfk=@lessid");
                qry.Parameters.AddWithValue("@lessid", LESSID_value);

                qry.Connection = conn;

                SqlDataReader rdr = qry.ExecuteReader();

                while (rdr.Read())
                {
                    var soiidfk = rdr["SOIIDFK"].ToString();
                    // A second connection is needed because rdr still holds conn. A SqlConnection
                    // serves only one open reader unless MARS is enabled.
                    using (var conn2 = new SqlConnection(connStr))
                    {
                        conn2.Open();

                        SqlCommand getSOI = new SqlCommand("SELECT * from SOI where SOIID=" + soiidfk);

                        getSOI.Connection = conn2;

                        SqlDataReader getRDR = getSOI.ExecuteReader();

                        while (getRDR.Read())
                        {
                            var soiid = getRDR["SOIID"].ToString();

                            var soititle = getRDR["SOITITLE"].ToString();

                            // The id is attribute-encoded and the title HTML-encoded before being
                            // joined in. The Label writes its Text into the page as given.
                            selectSOIS += "<option value='" + HttpUtility.HtmlAttributeEncode(soiid) + "'>" + HttpUtility.HtmlEncode(soititle) + "</option>";

                        }
                    }

                }
            }
            
            Label2.Text = selectSOIS;

            //label for objective
            string showObjective = "";

            using (var conn = new SqlConnection(connStr))
            {
                conn.Open();

                SqlCommand qry = new SqlCommand("SELECT * from OBJECTIVES where OBJID=@objid");
                qry.Parameters.AddWithValue("@objid", objid_value);

                qry.Connection = conn;

                SqlDataReader rdr = qry.ExecuteReader();

                // Each matching OBJECTIVES row appends its own heading and text area. If no row
                // matches, Label3 is set to an empty string.
                while (rdr.Read())
                {
                    var objdesc = rdr["OBJDESC"].ToString();

                    showObjective = showObjective + "<h2 style='text-align: center;'><u>Objective:</u></h2>" + "&nbsp;" + "<div style='text-align: center;'><textarea id='objtextarea' readonly>" + HttpUtility.HtmlEncode(objdesc) + "</textarea></div>";

                }
            }

            Label3.Text = showObjective;


            // *** If dropdown list with SOI has changed, load new MIs
            if (soiid_value != null && soiid_value != "0")
            {
               
                // Gridview with MIs
                string select2 = "";

                // Runs only when SOIID is present and not "0". For example, SOIID=0 leaves Label1
                // and Label4 unchanged.
                using (var conn = new SqlConnection(connStr))
                {
                    conn.Open();

                    SqlCommand qry = new SqlCommand("SELECT * from SOIMI where soiidfk=@soiid");
                    qry.Parameters.AddWithValue("@soiid", soiid_value);

                    qry.Connection = conn;

                    SqlDataReader rdr = qry.ExecuteReader();

                    while (rdr.Read())
                    {
                        var miidfk = rdr["MIIDFK"].ToString();
                        string soimiid = rdr["SOIMIID"].ToString();

                        // A NULL MIIDFK reads as an empty string, and that SOIMI row produces no
                        // table row.
                        if (miidfk != "")
                        {

                            using (var tmp_conn = new SqlConnection(connStr))
                            {
                                tmp_conn.Open();

                                SqlCommand qry2 = new SqlCommand("SELECT * from MI where MIID=@miid");
                                qry2.Parameters.AddWithValue("@miid", miidfk);

                                qry2.Connection = tmp_conn;

                                SqlDataReader rdr2 = qry2.ExecuteReader();

                                while (rdr2.Read())
                                {
                                    var id = rdr2["id"].ToString();
                                    var miid = rdr2["MIID"].ToString();
                                    var midesc = rdr2["MIDESC"].ToString();
                                    string doestitapply = "";
                                    string tmpsoimiid = "";

                                    // check to see if old MI exists in SOIMI2OBJ to select
                                    using (var conn3 = new SqlConnection(connStr))
                                    {
                                        // A third connection is opened while both outer readers
                                        // are still active. A SOIMI2OBJ row for this objective and
                                        // SOIMI pair with a non-empty SOIMIOBJID marks the row Yes
                                        // and records its SOIMIID. Otherwise both of those cells
                                        // stay empty.
                                        conn3.Open();

                                        SqlCommand check_itm_qry = new SqlCommand("SELECT * from SOIMI2OBJ where OBJIDFK=@objid and SOIMIIDFK=@soimiid");
                                        check_itm_qry.Parameters.AddWithValue("@objid", objid_value);
                                        check_itm_qry.Parameters.AddWithValue("@soimiid", soimiid);

                                        check_itm_qry.Connection = conn3;

                                        SqlDataReader chk_rdr = check_itm_qry.ExecuteReader();

                                        while (chk_rdr.Read())
                                        {
                                            var soimiobj = chk_rdr["SOIMIOBJID"].ToString();

                                            if (soimiobj != "")
                                            {
                                                doestitapply = "<div id='doesapply'>Yes</div>";
                                                tmpsoimiid = soimiid;
                                            }

                                        }
                                    }

                                    // Each row has five cells: MIID, description, the Yes marker,
                                    // the SOIMIID when linked, and the MI row id hidden from view.
                                    // The marker is fixed markup, so it is not encoded.
                                    select2 = select2 + "<tr>" +
                                       "<td>" + HttpUtility.HtmlEncode(miid) + "</td>" +
                                       "<td>" + HttpUtility.HtmlEncode(midesc) + "</td>" +
                                       "<td>" + doestitapply + "</td>" +
                                       "<td>" + HttpUtility.HtmlEncode(tmpsoimiid) + "</td>" +
                                       "<td style='display: none'>" + HttpUtility.HtmlEncode(id) + "</td>" +
                                       "</tr>";

                                }
                            }
                        }
                    }
                }

                // Label1 receives only tr elements. If no MI matches, it is set to an empty
                // string.
                Label1.Text = select2;


                string str = "";
                string UserCATRoles = "";
                // Determine user roles
                var UserID = Session["UserID"].ToString();
                // The UserID was confirmed non-null at the top. If several Members rows matched,
                // the last one read sets UserCATRoles. If none match, it stays empty and no
                // buttons are added.
                using (var conn = new SqlConnection(connStr))
                {
                    conn.Open();

                    SqlCommand qry = new SqlCommand("SELECT * from Members where id=@userid");
                    qry.Parameters.AddWithValue("@userid", UserID);

                    qry.Connection = conn;

                    SqlDataReader rdr = qry.ExecuteReader();

                    while (rdr.Read())
                    {
                        UserCATRoles = rdr["catroles"].ToString();

                    }
                }

                // Roles are compared as exact strings. For example, "4" or an empty value leaves
                // Label4 unchanged.
                if (UserCATRoles == "1" || UserCATRoles == "2" || UserCATRoles == "3")
                {
                    // The buttons call the page-side functions addMI and removeMI.
                    str += "<button class='button' onclick='addMI()'>Add Selected Rows to Objective</button>" + "&nbsp;";
                    str += "<button class='button' onclick='removeMI()'>Remove Selected Rows</button>" + "<br /><br />";
                   

                    Label4.Text = str;
                }

            }

            }
    }

}
