/*
 * Renders a lesson maintenance page entirely in Page_Load by reading SQL Server tables and writing
 * hand-built HTML strings (options, form fields, table rows, buttons) into Label controls. The
 * caller's catroles value is read once from Members. It first gates access, then decides per field
 * whether the lesson form is editable or locked, and which action buttons appear. The id query
 * value selects the lesson whose form, objectives, linked SOIs, publications and categories are
 * shown, and objid drives the question rows. Reviews and feedback are always loaded for id. Each
 * query opens its own connection, and lookups nested inside an open reader get a separate
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace PELVOZA.CAT
{
	public partial class Lesson : System.Web.UI.Page
	{
		/// <summary>
		/// Nothing here checks IsPostBack, so every request, postbacks included, rebuilds all Label
		/// markup from the database.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			// Without a UserName in session the response carries an alert and a client-side
			// redirect to the site root. The return only ends this handler, so none of the Labels
			// below are filled, and the browser navigates away when the script runs.
			if (Session["UserName"] == null)
			{
				Response.Write("<script>alert('Session Timeout')</script>");
				Response.Write("<script>window.location.href='../Default.aspx'</script>");
				return;
			}
			
			String YN = "";
			
			// UserID is assumed present whenever UserName is; a null entry here would throw on
			// ToString.
			String currentid = Session["UserID"].ToString();
			
			String cs1 = ConfigurationManager.ConnectionStrings["Database1.mdf"].ConnectionString;
			SqlConnection tyu1 = new SqlConnection(cs1);
			tyu1.Open();
			// Only the first matching Members row is read. If no row matches, or catroles is NULL
			// (DBNull converts to ""), YN stays empty and the role check below rejects the
			// request.
			SqlCommand acm0 = new SqlCommand("SELECT catroles from Members where id=@id");
			acm0.Parameters.AddWithValue("@id", currentid);
			acm0.Connection = tyu1;
			SqlDataReader acr0 = acm0.ExecuteReader();
			if (acr0.Read())
			{
				YN = acr0["catroles"].ToString();
			}
			// Disposing the connection also closes the reader opened on it, so no separate reader
			// cleanup is needed.
			tyu1.Dispose();
			
			// Only role codes 1, 2, 3, 4, 5 and 7 may view the page. Anything else, including an
			// empty value, gets the same alert-and-redirect as a missing session. Every later YN
			// test only distinguishes among these six codes.
			if (YN != "1" && YN != "2" && YN != "3" && YN != "4" && YN != "5" && YN != "7")
			{
				Response.Write("<script>alert('Sorry')</script>");
				Response.Write("<script>window.location.href='../Default.aspx'</script>");
				return;
			}
			
			DbToWeb m = new DbToWeb();
			
			// A missing id becomes "0", which skips the lesson-specific block below, while the
			// review and feedback queries still run with "0". objid and questionid stay null when
			// absent.
			String idreceived = Request.QueryString["id"] ?? "0";
			String objidreceived = Request.QueryString["objid"];
			String questionidreceived = Request.QueryString["questionid"];
			
			List<String> xyz2 = new List<string>();
			xyz2.Add("<option value='0'>Select Lesson</option>");
			
			SqlConnection tyu2 = new SqlConnection(cs1);
			tyu2.Open();
			// Lists lessons whose MP is NULL or not 1 and whose status is not 2. Under SQL
			// comparison rules a NULL status makes "status != 2" unknown, so lessons with no
			// status are left out as well.
			SqlCommand acm = new SqlCommand("SELECT * from Lesson where (MP IS NULL or MP != 1) and (status != 2) order by LESSNUMBER");
			acm.Connection = tyu2;
			SqlDataReader acr = acm.ExecuteReader();
			while (acr.Read())
			{
				String id = acr["lessid"].ToString();
				// Number and title are HTML-encoded before concatenation; the lessid used as the
				// option value is written as read.
				String lessnum = HttpUtility.HtmlEncode(acr["LESSNUMBER"].ToString());
				String lesstitle = HttpUtility.HtmlEncode(acr["LESSTITLE"].ToString());
				xyz2.Add("<option value='" + id + "'>" + lessnum + " | " + lesstitle + "</option>");
			}
			tyu2.Dispose();
			// Label1 receives option markup only, starting with a value-0 placeholder that matches
			// the "0" default used for a missing id.
			Label1.Text = string.Join("", xyz2.ToArray());
			
			// Role 1 is the only code that gets the edit-list link and the Delete Lesson button.
			if (YN == "1")
			{
				Label11.Text = "<a class='editlink' href='../CAT/EditLessons.aspx'>(edit list)</a>";
				Label12.Text = "<button class='button' onclick='deleteless()'>Delete Lesson</button>";
			}
			
			String testmsg = "";
			List<String> Labels10 = new List<String>();
			
			// Everything in this block depends on the lesson row found for idreceived. When no row
			// matches, lessidreceived stays empty and the child queries below run with an empty
			// id.
			if (idreceived != "0")
			{
				String lessidreceived = "";
				
				SqlConnection tyu3 = new SqlConnection(cs1);
				tyu3.Open();
				SqlCommand ReadQuery = new SqlCommand("SELECT * from Lesson where lessid=@lessid");
				ReadQuery.Parameters.AddWithValue("@lessid", idreceived);
				ReadQuery.Connection = tyu3;
				SqlDataReader Reader = ReadQuery.ExecuteReader();
				if (Reader.Read())
				{
                    // GetOrdinal throws IndexOutOfRangeException when the Lesson table has no
                    // airframes column, leaving iyz at -1. That value is later passed to GetInt32,
                    // whose failure routes the airframe checkboxes to the per-column branch
                    // instead.
                    int iyz = -1;
                    try
                    {
                        iyz = Reader.GetOrdinal("airframes");
                    }
                    catch (IndexOutOfRangeException ioro)
                    {
                        //do nothing;
                    }
					// Two identifiers are kept apart. id is the row's own key and goes into the
					// hidden lessonid field. LESSID is the value the objective, SOI, publication
					// and topic link tables are queried with.
					String id = Reader["id"].ToString();
					lessidreceived = Reader["LESSID"].ToString();
					String lessnum = HttpUtility.HtmlEncode(Reader["LESSNUMBER"].ToString());
					String lesstitle = HttpUtility.HtmlEncode(Reader["LESSTITLE"].ToString());
					// testmsg becomes the lesson heading shown through Label2.
					testmsg += "<h2 style='text-align: center; padding-top: 5px;'>" + lessnum + " | " + lesstitle + "</h2><br/>";
					
					Labels10.Add("<input type='hidden' name='lessonid' id='lessonid' value='" + id + "' />");
					
					Labels10.Add("<div class='InfoTitles'>Lesson Number:&nbsp;</div><div class='form__field'>");
					Labels10.Add("<input type='text' name='LESSNUMBER' id='LESSNUMBER' placeholder='Lesson Number' required='required' value='" + lessnum + "' ");
					// Editability follows a fixed role table. Number, title, media type, subtype,
					// FEA date, status, MP and MESL are editable only for role 1. Rev, rev date
					// and ICWL are editable for roles 1 and 3. Classification, note and airframes
					// are editable for roles 1 to 3. The two instructor lists are editable for
					// roles 1, 4, 5 and 7. Locked text inputs get readonly plus a black
					// background.
					if (YN == "1")
					{
						Labels10.Add("style='color: white;'/>");
					}
					else
					{
						Labels10.Add("style='color: white; background-color: black;' readonly />");
					}
					Labels10.Add("</div><div class='InfoTitles'>Lesson Title:&nbsp;</div><div class='form__field'>");
					Labels10.Add("<input type='text' name='LESSTITLE' id='LESSTITLE' placeholder='Lesson Title' required='required' value='" + lesstitle + "' ");
					if (YN == "1")
					{
						Labels10.Add("style='color: white;'/>");
					}
					else
					{
						Labels10.Add("style='color: white; background-color: black;' readonly />");
					}
					Labels10.Add("</div><div class='InfoTitles'>Rev:&nbsp;</div><div class='form__field' style='color: black;'>");
					// Selects are locked with pointer-events: none and a black background rather
					// than the disabled attribute. Disabled controls are not submitted with a
					// form, whereas these still post their current value.
					Labels10.Add("<select class='selectstyle' id='REV' name='REV' required ");
					if (YN == "1" || YN == "3")
					{
						Labels10.Add("style='width: 100%;'>");
					}
					else
					{
						Labels10.Add("style='width: 100%; pointer-events: none; background-color: black;'>");
					}
					// LESSREV is compared as a string against each REVIku id to mark the selected
					// option; for example, LESSREV 3 selects the option whose id renders as "3".
					// If nothing matches, the disabled placeholder cannot be the default, so
					// browsers show the first enabled option, the first revision listed.
					String lessrevreceived = Reader["LESSREV"].ToString();
					Labels10.Add("<option value='' disabled>Select Rev</option>");
					// A second connection is needed because the Lesson reader on tyu3 is still
					// open, and a SqlConnection without multiple active result sets allows only
					// one open reader at a time.
					SqlConnection tyu5 = new SqlConnection(cs1);
					tyu5.Open();
					SqlCommand acm2 = new SqlCommand("SELECT * from REVIku");
					acm2.Connection = tyu5;
					SqlDataReader acr2 = acm2.ExecuteReader();
					while (acr2.Read())
					{
						String thisid = acr2["id"].ToString();
						String thisrev = HttpUtility.HtmlEncode(acr2["REV"].ToString());
						Labels10.Add("<option value='" + thisid + "'" + ((thisid == lessrevreceived) ? " selected = 'selected'" : "") + ">" + thisrev + "</option>");
					}
					tyu5.Dispose();
					Labels10.Add("</select></div>");
                    // m.interpretDate turns the raw REVDATE string into display text. Its result
                    // is encoded because it lands inside a value attribute.
                    String revdate = HttpUtility.HtmlEncode(m.interpretDate(Reader["REVDATE"].ToString()));
                    Labels10.Add("<div class='InfoTitles'>Rev Date:&nbsp;</div><div class='form__field'>");
					Labels10.Add("<input type='text' name='REVDATE' id='REVDATE' placeholder='Rev Date' value='" + revdate + "' autocomplete='off' ");
					if (YN == "1" || YN == "3")
					{
						Labels10.Add("style='color: white;' />");
					}
					else
					{
						// Locked date fields get an onclick hook to a page script function in
						// addition to readonly.
						Labels10.Add("readonly onclick='datepickeroff()' style='color: white; background-color: black;' />");
					}
					Labels10.Add("</div><div class='InfoTitles'>Media Type:&nbsp;</div><div class='form__field' style='color: black'>");
					
					Labels10.Add("<select class='selectstyle' id='MEDIATYPE' name='MEDIATYPE' required ");
					if (YN == "1")
					{
						Labels10.Add("style='width: 100%;'>");
					}
					else
					{
						Labels10.Add("style='width: 100%; pointer-events: none; background-color: black;'>");
					}
					String lessmediareceived = Reader["MEDIAIKU"].ToString();
					Labels10.Add("<option value='' disabled>Select Media Type</option>");
					SqlConnection tyu6 = new SqlConnection(cs1);
					tyu6.Open();
					SqlCommand acm3 = new SqlCommand("SELECT * from MEDIAIku");
					acm3.Connection = tyu6;
					SqlDataReader acr3 = acm3.ExecuteReader();
					while (acr3.Read())
					{
						String thisid = acr3["id"].ToString();
						String thisrev = HttpUtility.HtmlEncode(acr3["MEDIA"].ToString());
						Labels10.Add("<option value='" + thisid + "'" + ((thisid == lessmediareceived) ? " selected='selected'" : "") + ">" + thisrev + "</option>");
					}
					tyu6.Dispose();
					Labels10.Add("</select></div>");

                    Labels10.Add("<div class='InfoTitles'>Subtype:&nbsp;</div><div class='form__field' style='color: black'>");

                    // Unlike media type, Subtype has no required attribute and an enabled empty
                    // placeholder. A lesson without a subtype therefore shows "Select Subtype" and
                    // posts an empty value.
                    Labels10.Add("<select class='selectstyle' id='SUBTYPE' name='SUBTYPE' ");
                    if (YN == "1")
                    {
                        Labels10.Add("style='width: 100%;'>");
                    }
                    else
                    {
                        Labels10.Add("style='width: 100%; pointer-events: none; background-color: black;'>");
                    }
                    String lesssubtypereceived = Reader["SUBTYPE"].ToString();
                    Labels10.Add("<option value=''>Select Subtype</option>");
                    SqlConnection tyu7 = new SqlConnection(cs1);
                    tyu7.Open();
                    SqlCommand acm4 = new SqlCommand("SELECT * from Subtypes");
                    acm4.Connection = tyu7;
                    SqlDataReader acr4 = acm4.ExecuteReader();
                    while (acr4.Read())
                    {
                        String thisid = acr4["id"].ToString();
                        String thisrev = HttpUtility.HtmlEncode(acr4["SUBTYPE"].ToString());
                        Labels10.Add("<option value='" + thisid + "'" + ((thisid == lesssubtypereceived) ? " selected='selected'" : "") + ">" + thisrev + "</option>");
                    }
                    tyu7.Dispose();
                    Labels10.Add("</select></div>");


                    String feadate = HttpUtility.HtmlEncode(m.interpretDate(Reader["FEADATE"].ToString()));
					Labels10.Add("<div class='InfoTitles'>FEA Date:&nbsp;</div><div class='form__field'>");
					Labels10.Add("<input type='text' name='FEADATE' id='FEADATE' placeholder='FEA Date' value='" + feadate + "' autocomplete='off' ");
					if (YN == "1")
					{
						Labels10.Add("style='color: white' />");
					}
					else
					{
						Labels10.Add("readonly onclick='datepickeroff2()' style='color: white; background-color: black;' />");
					}
					Labels10.Add("</div>");

					Labels10.Add("<div class='InfoTitles'>Status:&nbsp;</div><div class='form__field' style='color: black'>");
					
					// Follows the media type pattern: required, a disabled placeholder, and
					// selection by string match on the lesson's STATUS column.
					Labels10.Add("<select class='selectstyle' id='STATUS' name='STATUS' required ");
					if (YN == "1")
					{
						Labels10.Add("style='width: 100%;'>");
					}
					else
					{
						Labels10.Add("style='width: 100%; pointer-events: none; background-color: black;'>");
					}
					String lessstatusreceived = Reader["STATUS"].ToString();
					Labels10.Add("<option value='' disabled>Select Status</option>");
					SqlConnection tyu19 = new SqlConnection(cs1);
					tyu19.Open();
					SqlCommand acm9 = new SqlCommand("SELECT * from STATUSIKU");
					acm9.Connection = tyu19;
					SqlDataReader acr9 = acm9.ExecuteReader();
					while (acr9.Read())
					{
						String thisid = acr9["id"].ToString();
						String thisstatus = HttpUtility.HtmlEncode(acr9["STATUS"].ToString());
						Labels10.Add("<option value='" + thisid + "'" + ((thisid == lessstatusreceived) ? " selected='selected'" : "") + ">" + thisstatus + "</option>");
					}
					tyu19.Dispose();
					Labels10.Add("</select></div>");
					
					Labels10.Add("<div class='InfoTitles'>Classification:&nbsp;</div><div class='form__field' style='color: black'>");
					
					// Classification is unlocked for roles 1 to 3, one of the wider permissions in
					// the form.
					Labels10.Add("<select class='selectstyle' id='CLASSIFICATION' name='CLASSIFICATION' required ");
					if (YN == "1" || YN == "2" || YN == "3")
					{
						Labels10.Add("style='width: 100%;'>");
					}
					else
					{
						Labels10.Add("style='width: 100%; pointer-events: none; background-color: black'>");
					}
					String classificationreceived = Reader["CLASSIFICATION"].ToString();
					Labels10.Add("<option value='' disabled>Select Classification</option>");
					SqlConnection tyu8 = new SqlConnection(cs1);
					tyu8.Open();
					SqlCommand acm5 = new SqlCommand("SELECT * from CLASSIFICATION");
					acm5.Connection = tyu8;
					SqlDataReader acr5 = acm5.ExecuteReader();
					while (acr5.Read())
					{
						String thisid = acr5["id"].ToString();
						String thisstatus = HttpUtility.HtmlEncode(acr5["CLASSIFICATION"].ToString());
						Labels10.Add("<option value='" + thisid + "'" + ((thisid == classificationreceived) ? " selected='selected'" : "") + ">" + thisstatus + "</option>");
					}
					tyu8.Dispose();
					Labels10.Add("</select></div>");
					// The ICWL select is optional with an enabled empty placeholder. The info
					// image beside its title calls openICWL in the page script.
					Labels10.Add("<div class='InfoTitles'><img id='infobutton' onclick='openICWL();' src='../images/question.png' />&nbsp;ICWL:&nbsp;</div>");
					Labels10.Add("<div class='form__field' style='color: black;'><select class='selectstyle' id='ICWL' name='ICWL' ");
					if (YN == "1" || YN == "3")
					{
						Labels10.Add("style='width: 100%;'>");
					}
					else
					{
						Labels10.Add("style='width: 100%; pointer-events: none; background-color: black'>");
					}
					String icwlreceived = Reader["ICWL"].ToString();
					Labels10.Add("<option value=''>Select ICWL</option>");
					SqlConnection tyu9 = new SqlConnection(cs1);
					tyu9.Open();
					SqlCommand acm6 = new SqlCommand("SELECT * from ICWL");
					acm6.Connection = tyu9;
					SqlDataReader acr6 = acm6.ExecuteReader();
					while (acr6.Read())
					{
						String thisid = acr6["id"].ToString();
						String thisstatus = HttpUtility.HtmlEncode(acr6["ICWL"].ToString());
						Labels10.Add("<option value='" + thisid + "'" + ((thisid == icwlreceived) ? " selected='selected'" : "") + ">" + thisstatus + "</option>");
					}
					tyu9.Dispose();
					Labels10.Add("</select></div>");
					Labels10.Add("<div class='InfoTitles'>&nbsp;MP:&nbsp;</div><div class='form__field' style='color: black'>");
					
					Labels10.Add("<select class='selectstyle' id='MP' name='MP' ");
					// Only role 1 gets the onchange hook to togglereadonly; for every other role
					// the MP list is locked.
					if (YN == "1")
					{
						Labels10.Add("style='width: 100%;' onchange='togglereadonly();'>");
					}
					else
					{
						Labels10.Add("style='width: 100%; pointer-events: none; background-color: black;'>");
					}
					String mpreceived = Reader["MP"].ToString();
					Labels10.Add("<option value=''>Select MP</option>");
					SqlConnection tyu20 = new SqlConnection(cs1);
					tyu20.Open();
					SqlCommand acm7 = new SqlCommand("SELECT * from MP");
					acm7.Connection = tyu20;
					SqlDataReader acr7 = acm7.ExecuteReader();
					while (acr7.Read())
					{
						String thisid = acr7["id"].ToString();
						String thisstatus = HttpUtility.HtmlEncode(acr7["MP"].ToString());
						Labels10.Add("<option value='" + thisid + "'" + ((thisid == mpreceived) ? " selected='selected'" : "") + ">" + thisstatus + "</option>");
					}
					tyu20.Dispose();
					Labels10.Add("</select></div>");
					
					String lessonnote = HttpUtility.HtmlEncode(Reader["LESSNOTE"].ToString());
					Labels10.Add("<div class='InfoTitles'>Note:&nbsp;</div><div class='form__field'>");
					Labels10.Add("<textarea name='LESSNOTE' id='LESSNOTE' placeholder='Note' style='resize: none;' ");
					// Note and MESL are textareas whose content is the encoded column value placed
					// between the tags. The readonly variant swaps in a different CSS class.
					if (YN == "1" || YN == "2" || YN == "3")
					{
						Labels10.Add("class='textareastyle'>");
					}
					else
					{
						Labels10.Add("class='textareastylereadonly' readonly>");
					}
					Labels10.Add(lessonnote + "</textarea></div>");
					
                    String mesl = HttpUtility.HtmlEncode(Reader["MESL"].ToString());
                    Labels10.Add("<div class='InfoTitles'>MESL:&nbsp;</div><div class='form__field'>");
					Labels10.Add("<textarea name='MESL' id='MESL' placeholder='MESL' style='resize: none;' ");
					if (YN == "1")
					{
						Labels10.Add("class='textareastyle'>");
					}
					else
					{
						Labels10.Add("class='textareastylereadonly' readonly>");
					} 
					Labels10.Add(mesl + "</textarea></div>");
					
					Labels10.Add("<div class='InfoTitles'>Applicable Airframes:&nbsp;</div>");
					// For roles outside 1 to 3, each checkbox gets onclick='return false;', which
					// cancels the click so the box keeps its state. The boxes are not disabled, so
					// the ones already checked still post.
					String fileddis = " onclick='return false;'";
					String divbackground = " style='background-color: black;'";
					if (YN == "1" || YN == "2" || YN == "3")
					{
						fileddis = "";
						divbackground = "";
					}
					Labels10.Add("<div class='form__field' id='divcheckboxes'" + divbackground + ">");
					// Airframe names come from m.getAirframeNames, one checkbox each. Each
					// checkbox's id and name are "FORM" plus m.getAirframeColumnName for that
					// airframe.
					string[] airframes = m.getAirframeNames(cs1);
					try
					{
                        // First path, for a Lesson row with an integer airframes column. The value
                        // is cast to uint, so a stored -1 becomes 4294967295, and passed with each
                        // airframe name to m.isApplicableAirframe, which decides whether that box
                        // is checked. GetInt32 throws when the ordinal is -1 or the value is NULL
                        // or not an int; the bare catch below then takes over.
                        uint yesno = (uint)Reader.GetInt32(iyz);
                        foreach (String airframe in airframes)
						{
							string fixedairframe = m.getAirframeColumnName(airframe);
							string ischecked = m.isApplicableAirframe(airframe, yesno) ? " checked" : "";
							Labels10.Add("<input type='checkbox' id='FORM" + HttpUtility.HtmlEncode(fixedairframe) + "' name='FORM" + HttpUtility.HtmlEncode(fixedairframe) + "'" + fileddis + ischecked + "><label for='FORM" + HttpUtility.HtmlEncode(fixedairframe) + "'>" + HttpUtility.HtmlEncode(airframe) + "</label>");
						}
                    }
                    catch
                    {
                        // Second path, where each airframe has its own column on the Lesson row,
                        // named by m.getAirframeColumnName. A value rendering as "True", which is
                        // how a bit column holding 1 converts to string, checks the box. A missing
                        // column leaves the box unchecked instead of failing the page.
                        foreach (String airframe in airframes)
                        {
                            string fixedairframe = m.getAirframeColumnName(airframe);
                            string ischecked;
                            try
                            {
                                ischecked = Reader[fixedairframe].ToString() == "True" ? " checked" : "";
                            }
                            catch (IndexOutOfRangeException ioror)
                            {
                                ischecked = "";
                            }
                            Labels10.Add("<input type='checkbox' id='FORM" + HttpUtility.HtmlEncode(fixedairframe) + "' name='FORM" + HttpUtility.HtmlEncode(fixedairframe) + "'" + fileddis + ischecked + "><label for='FORM" + HttpUtility.HtmlEncode(fixedairframe) + "'>" + HttpUtility.HtmlEncode(airframe) + "</label>");
                        }
                    }
					Labels10.Add("</div>");
					
					// Instructor ids are compared as strings; a NULL column becomes "", meaning no
					// instructor is assigned.
					String primaryi = Reader["PRIMARY_INSTRUCTOR"].ToString();
					String alternatei = Reader["ALTERNATE_INSTRUCTOR"].ToString();
					
					// Both instructor selects are built from one query. othermembers collects
					// candidates that are neither primary nor alternate. primaryiname keeps an
					// unselected option for the primary, to reuse in the alternate list, and
					// alternateiname keeps a selected option for the alternate.
					List<String> othermembers = new List<String>();
					String primaryiname = "";
					String alternateiname = "";
					
					Labels10.Add("<div class='InfoTitles'>Primary Instructor:&nbsp;</div><div class='form__field' style='color: black;'>");
					String labelstyle2 = "style='width: 100%; pointer-events: none; background-color: black;'";
					// The instructor lists use a different role set from the rest of the form:
					// roles 1, 4, 5 and 7 may change them.
					if (YN == "1" || YN == "4" || YN == "5" || YN == "7")
					{
						labelstyle2 = "style = 'width: 100%;'";
					}
					Labels10.Add("<select class='selectstyle' id='PRIMARYINSTRUCTOR' name='PRIMARYINSTRUCTOR' " + labelstyle2 + ">");
					Labels10.Add("<option value=''>Select Primary Instructor</option>");
					
					SqlConnection tyu11 = new SqlConnection(cs1);
					tyu11.Open();
					// Candidates are members with catroles 4 whose catrole_status is not 2. An
					// assigned instructor outside that set is handled after the loop.
					SqlCommand acm8 = new SqlCommand("SELECT Id from Members where catroles=4 and catrole_status!=2");
					acm8.Connection = tyu11;
					SqlDataReader acr8 = acm8.ExecuteReader();
					while (acr8.Read())
					{
						String Id = acr8["id"].ToString();
						String Name = HttpUtility.HtmlEncode(m.identifyMember(Id, cs1));
						bool cid = Id == primaryi;
						bool cid2 = Id == alternatei;
						// Example: candidates 5, 8 and 9, with primary 8 and alternate 12. Member
						// 8 matches the primary, so the primary list gets a selected option for 8
						// and primaryiname gets an unselected copy. 5 and 9 go to othermembers.
						// Alternate 12 is not a candidate, so nothing is added for it here.
						if (cid || cid2)
						{
							String opttement = "<option value='" + Id + "'>" + Name + "</option>";
							if (cid)
							{
								Labels10.Add("<option value='" + Id + "' selected='selected'>" + Name + "</option>");
								primaryiname = opttement;
							}
							else if (cid2)
							{
								Labels10.Add(opttement);
								alternateiname = "<option value='" + Id + "' selected='selected'>" + Name + "</option>";
							}
						}
						else
						{
							othermembers.Add("<option value='" + Id + "'>" + Name + "</option>");
						}
					}
					tyu11.Dispose();
					
					// When the assigned primary is not among the candidates, it is still added as
					// the selected option, with its name looked up by m.identifyMember. The
					// current assignment therefore stays visible and posts back unchanged.
					if (primaryi != "" && primaryiname == "")
					{
						String NAMEIIII = HttpUtility.HtmlEncode(m.identifyMember(primaryi, cs1));
						Labels10.Add("<option value='" + primaryi + "' selected='selected'>" + NAMEIIII + "</option>");
					}
					
					// Joined once and reused in both selects, so the unassigned candidates appear
					// in the same order in each.
					String othermemberslist = string.Join("", othermembers.ToArray());
					Labels10.Add(othermemberslist);
					
					Labels10.Add("</select></div>");
					
					Labels10.Add("<div class='InfoTitles'>Alternate Instructor:&nbsp;</div><div class='form__field' style='color: black'>");
					labelstyle2 = "style='width: 100%; pointer-events: none; background-color: black;'";
					if (YN == "1" || YN == "4" || YN == "5" || YN == "7")
					{
						labelstyle2 = "style='width: 100%;'";
					}
					Labels10.Add("<select class='selectstyle' id='ALTERNATEINSTRUCTOR' name='ALTERNATEINSTRUCTOR' " + labelstyle2 + ">");
					Labels10.Add("<option value=''>Select Alternate Instructor</option>");
					// The alternate list runs: placeholder, the alternate as selected (looked up
					// by name if it was not a candidate), the primary as an unselected option if
					// it was a candidate, then the rest. In the example this gives 12 selected,
					// then 8, 5 and 9.
					if (alternatei != "")
					{
						if (alternateiname == "")
						{
							String NAMEIIII = HttpUtility.HtmlEncode(m.identifyMember(alternatei, cs1));
							Labels10.Add("<option value='" + alternatei + "' selected='selected'>" + NAMEIIII + "</option>");
						}
						else
						{
							Labels10.Add(alternateiname);
						}
					}
					if (primaryiname != "")
					{
						Labels10.Add(primaryiname);
					}
					Labels10.Add(othermemberslist);
					Labels10.Add("</select></div>");
					
					// Every code that passed the access check at the top is listed, so the Update
					// button appears whenever a lesson row was found.
					if (YN == "1" || YN == "2" || YN == "3" || YN == "4" || YN == "5" || YN == "7")
					{
						Labels10.Add("<div class='form__field'><input type='submit' value='Update' style='width: 300px;' /></div>");
					}
				}
				// tyu3 is disposed only after all nested lookups that ran while its Lesson reader
				// was open.
				tyu3.Dispose();
				
				Label2.Text = testmsg;
				Label10.Text = string.Join("", Labels10.ToArray());
				
				String testmsg2 = "";
				testmsg2 += "<option value='0'>Select Objective</option>";
				
				SqlConnection tyu4 = new SqlConnection(cs1);
				tyu4.Open(); 
				// Objectives are matched on LESSIDfk. Each option's value is the encoded OBJID,
				// and its label joins OBJID, RPL and description with " | ".
				SqlCommand CQuery = new SqlCommand("SELECT * from OBJECTIVES where LESSIDfk=@lessid");
				CQuery.Parameters.AddWithValue("@lessid", lessidreceived);
				CQuery.Connection = tyu4;
				SqlDataReader CReader = CQuery.ExecuteReader();
				while(CReader.Read())
				{
					String objdesc = HttpUtility.HtmlEncode(CReader["OBJDESC"].ToString());
					String objid = HttpUtility.HtmlEncode(CReader["OBJID"].ToString());
					String thisrpl = HttpUtility.HtmlEncode(CReader["RPL"].ToString());
					testmsg2 = testmsg2 + "<option value='" + objid + "'>" + objid + " | RPL: " + thisrpl + " | " + objdesc + "</option>";
				}
				tyu4.Dispose();
				
				Label3.Text = testmsg2;
				
				
				
				String testmsg5 = "";
				
				SqlConnection tyu10 = new SqlConnection(cs1);
				tyu10.Open();
				// SOILESS links lessons to SOIs. For each link, the SOI rows with that SOIID are
				// fetched on a separate connection while the link reader stays open.
				SqlCommand BLQuery = new SqlCommand("SELECT * from SOILESS where LESSIDfk=@lessid");
				BLQuery.Parameters.AddWithValue("@lessid", lessidreceived);
				BLQuery.Connection = tyu10;
				SqlDataReader BLReader = BLQuery.ExecuteReader();
				while (BLReader.Read())
				{
					String SOIID = BLReader["SOIIDFK"].ToString();
					
					SqlConnection tyu12 = new SqlConnection(cs1);
					tyu12.Open();
					SqlCommand ALQuery = new SqlCommand("SELECT * from SOI where SOIID=@soiid");
					ALQuery.Parameters.AddWithValue("@soiid", SOIID);
					ALQuery.Connection = tyu12;
					SqlDataReader ALReader = ALQuery.ExecuteReader();
					while (ALReader.Read())
					{
						String tbleid = ALReader["id"].ToString();
						String soiid = HttpUtility.HtmlEncode(ALReader["SOIID"].ToString());
						String soititle = HttpUtility.HtmlEncode(ALReader["SOITITLE"].ToString());
						String soidate = ALReader["SOIDATE"].ToString();
						// SOIDATE is reparsed with DateTime.Parse under the current culture and
						// shown as MM/dd/yyyy; a stored date of 5 March 2021 prints 03/05/2021. A
						// value that does not parse throws and ends the request. A NULL date
						// converts to "" and shows blank.
						if (soidate != "") {
							soidate = DateTime.Parse(soidate).ToString("MM/dd/yyyy");
						}
						
						// The hidden last cell carries the SOI row's id without displaying it.
						testmsg5 = testmsg5 + "<tr><td>" + soiid + "</td><td>" + soititle + "</td><td>" + soidate + "</td><td style='display: none'>" + tbleid + "</td></tr>";
					}
					tyu12.Dispose();
				}
				tyu10.Dispose();
				
				Label5.Text = testmsg5;
				
				
				String testmsg7 = "";
				
				SqlConnection tyu13 = new SqlConnection(cs1);
				tyu13.Open();
				SqlCommand IALQuery = new SqlCommand("SELECT * from PUBLESS where LESSPUBIDfk=@lessid");
				IALQuery.Parameters.AddWithValue("@lessid", lessidreceived);
				IALQuery.Connection = tyu13;
				SqlDataReader IALReader = IALQuery.ExecuteReader();
				while (IALReader.Read())
				{
					String ialid = IALReader["PUBLESSIDFK"].ToString();
					
					// Link rows with an empty publication id are skipped, so no PUBS query runs
					// for them.
					if (ialid != "")
					{
						SqlConnection tyu15 = new SqlConnection(cs1);
						tyu15.Open();
						SqlCommand IItQuery = new SqlCommand("SELECT * from PUBS where PUBID=@pubid");
						IItQuery.Parameters.AddWithValue("@pubid", ialid);
						IItQuery.Connection = tyu15;
						SqlDataReader IItReader = IItQuery.ExecuteReader();
						while (IItReader.Read())
						{
							String tbleid = IItReader["id"].ToString();
							String iNumber = HttpUtility.HtmlEncode(IItReader["PUBNUMBER"].ToString());
							String iName = HttpUtility.HtmlEncode(IItReader["PUBNAME"].ToString());
							String iDate = HttpUtility.HtmlEncode(m.interpretDate(IItReader["PUBDATE"].ToString()));
							String iRev = IItReader["PUBREV"].ToString();
							String iRevName = "";
							// PUBREV is resolved to a revision name through REVIku. With several
							// matching rows the last one read wins, and an empty PUBREV leaves the
							// name blank.
							if (iRev != "")
							{
								SqlConnection tyu26 = new SqlConnection(cs1);
								tyu26.Open();
								SqlCommand IIXaQuery = new SqlCommand("SELECT * from REVIku where ID=@revid");
								IIXaQuery.Parameters.AddWithValue("@revid", iRev);
								IIXaQuery.Connection = tyu26;
								SqlDataReader IIXaReader = IIXaQuery.ExecuteReader();
								while (IIXaReader.Read())
								{
									iRevName = HttpUtility.HtmlEncode(IIXaReader["REV"].ToString());
								}
								tyu26.Dispose();
							}
							else
							{
								iRev = "0";
							}
							testmsg7 = testmsg7 + "<tr><td>" + iNumber + "</td><td>" + iName + "</td><td>" + iDate + "</td><td>" + iRevName + "</td><td style='display: none'>" + tbleid + "</td></tr>";
						}
						tyu15.Dispose();
					}
				}
				tyu13.Dispose();
				
				Label6.Text = testmsg7;
				
				String testmsg8 = "";
				// Publication add and dissociate buttons are offered to roles 1 to 3 only; for
				// other roles Label16 is not set.
				if ((YN == "1") || (YN == "2") || (YN == "3"))
				{
					testmsg8 += "<button class='button' onclick='addPUB()'>Add Publication</button>&nbsp;";
					testmsg8 += "<button class='button' onclick='deldata3()'>Dissociate</button><br /><br />";
					Label16.Text = testmsg8;
				}
				
				
				String testmsg9 = "";
				
				SqlConnection tyu16 = new SqlConnection(cs1);
				tyu16.Open();
				SqlCommand IALQuery2 = new SqlCommand("SELECT * from TOPICLESS where LESSIDfkTOPIC=@lessid");
				IALQuery2.Parameters.AddWithValue("@lessid", lessidreceived);
				IALQuery2.Connection = tyu16;
				SqlDataReader IALReader2 = IALQuery2.ExecuteReader();
				while (IALReader2.Read())
				{
					String ialid = IALReader2["TOPICIDFKLESS"].ToString();
					// An empty topic link is replaced by "0" before the TOPICS lookup, so it finds
					// only a topic whose TOPICID is 0.
					if (ialid == "")
					{
						ialid = "0";
					}
					
					SqlConnection tyu18 = new SqlConnection(cs1);
					tyu18.Open();
					SqlCommand ALQuery2 = new SqlCommand("SELECT * from TOPICS where TOPICID=@topicid");
					ALQuery2.Parameters.AddWithValue("@topicid", ialid);
					ALQuery2.Connection = tyu18;
					SqlDataReader ALReader2 = ALQuery2.ExecuteReader();
					while (ALReader2.Read())
					{
						String tbleid = ALReader2["id"].ToString();
						String iTopic = HttpUtility.HtmlEncode(ALReader2["TOPIC"].ToString());
						testmsg9 = testmsg9 + "<tr><td>" + iTopic + "</td><td style='display: none'>" + tbleid + "</td></tr>";
					}
					tyu18.Dispose();
					
				}
				tyu16.Dispose();
				
				Label7.Text = testmsg9;
				
				String testmsg10 = "";
				if ((YN == "1") || (YN == "2") || (YN == "3"))
				{
					testmsg10 += "<button class='button' onclick='addCAT()'>Add Category</button>&nbsp;";
					testmsg10 += "<button class='button' onclick='deldata4()'>Dissociate</button><br /><br />";
					Label17.Text = testmsg10;
				}
				
				
				String testmsg11 = "";
				testmsg11 += "<option value=''>Select Publication</option>";
				
				SqlConnection tyu14 = new SqlConnection(cs1);
				tyu14.Open(); 
				// The publication picker offers only publications not yet linked to this lesson.
				// For each PUBS row, a PUBLESS query on its PUBID and the lesson id checks for a
				// link, and HasRows excludes it when one exists. This costs one extra query per
				// publication, and the option value is the table id, not PUBID.
				SqlCommand IIYQuery = new SqlCommand("SELECT * from Pubs order by id");
				IIYQuery.Connection = tyu14;
				SqlDataReader IIYReader = IIYQuery.ExecuteReader();
				while(IIYReader.Read())
				{
					String tbleid = IIYReader["id"].ToString();
					String iNumber = IIYReader["PUBID"].ToString();
					String fNumber = HttpUtility.HtmlEncode(IIYReader["PUBNUMBER"].ToString());
					String fName = HttpUtility.HtmlEncode(IIYReader["PUBNAME"].ToString());
					
					SqlConnection tyu25 = new SqlConnection(cs1);
					tyu25.Open();
					SqlCommand ALQuery3 = new SqlCommand("SELECT * from PUBLESS where PUBLESSIDfk=@pubid and LESSPUBIDfk=@lessid");
					ALQuery3.Parameters.AddWithValue("@pubid", iNumber);
					ALQuery3.Parameters.AddWithValue("@lessid", lessidreceived);
					ALQuery3.Connection = tyu25;
					SqlDataReader ALReader3 = ALQuery3.ExecuteReader();
					if (!ALReader3.HasRows)
					{
						testmsg11 = testmsg11 + "<option value=" + tbleid + ">" + fNumber + " | " + fName + "</option>";
					}
					tyu25.Dispose();
				}
				tyu14.Dispose();
				
				Label8.Text = testmsg11;
				
				String testmsg12 = "";
				testmsg12 += "<option value=''>Select Category</option>";
				
				SqlConnection tyu17 = new SqlConnection(cs1);
				tyu17.Open(); 
				// Categories use the same exclusion. Topics are listed by name in ascending order,
				// and each is checked against TOPICLESS by TOPICID before being offered with its
				// table id as the value.
				SqlCommand IIXQuery = new SqlCommand("SELECT * from TOPICS order by TOPIC ASC");
				IIXQuery.Connection = tyu17;
				SqlDataReader IIXReader = IIXQuery.ExecuteReader();
				while(IIXReader.Read())
				{
					String tbleid = IIXReader["id"].ToString();
					String iNumber = IIXReader["TOPICID"].ToString();
					String fName = HttpUtility.HtmlEncode(IIXReader["TOPIC"].ToString());
					
					SqlConnection tyu18 = new SqlConnection(cs1);
					tyu18.Open();
					SqlCommand ALQuery4 = new SqlCommand("SELECT * from TOPICLESS where TOPICIDfkLESS=@topicid and LESSIDfkTOPIC=@lessid");
					ALQuery4.Parameters.AddWithValue("@topicid", iNumber);
					ALQuery4.Parameters.AddWithValue("@lessid", lessidreceived);
					ALQuery4.Connection = tyu18;
					SqlDataReader ALReader4 = ALQuery4.ExecuteReader();
					if (!ALReader4.HasRows)
					{
						testmsg12 = testmsg12 + "<option value=" + tbleid + ">" + fName + "</option>";
					}
					tyu18.Dispose();
				}
				tyu17.Dispose();
				
				Label9.Text = testmsg12;
			}
			
			
			String testmsg14 = "";
			// The question edit buttons depend only on role (1 to 3), not on whether a lesson is
			// selected.
			if ((YN == "1") || (YN == "2") || (YN == "3"))
			{
				testmsg14 += "<div style='min-width: 500px; width: 500px; white-space: nowrap;'>";
				testmsg14 += "<button class='button' onclick='addQuestion()'>Add New</button>&nbsp;";
				testmsg14 += "<button class='button' onclick='editdata()'>Edit Row</button>&nbsp;";
				testmsg14 += "<button class='button' onclick='deldata()'>Delete Row</button>";
				testmsg14 += "</div>";
				Label15.Text = testmsg14;
			 }
			
			
			// Runs whenever questionid is not exactly "0", including when the parameter is absent,
			// since null differs from "0". Rows are chosen by objid and ordered by QUESTIONNUM;
			// questionid itself is used only in this test.
			if (questionidreceived != "0")
			{
				String testmsg4 = "";
				
				SqlConnection tyu21 = new SqlConnection(cs1);
				tyu21.Open(); 
				SqlCommand JQuery = new SqlCommand("SELECT * from QUESTION where objidfk=@objid order by QUESTIONNUM");
				JQuery.Parameters.AddWithValue("@objid", objidreceived);
				JQuery.Connection = tyu21;
				SqlDataReader JReader = JQuery.ExecuteReader();
				while(JReader.Read())
				{
					String tableid = JReader["id"].ToString();
					String questionid = HttpUtility.HtmlEncode(JReader["QUESTIONID"].ToString());
					String questionnum = HttpUtility.HtmlEncode(JReader["QUESTIONNUM"].ToString());
					String questiondesc = HttpUtility.HtmlEncode(JReader["QUESTIONDESC"].ToString());
					
					// Each description is shown in a readonly textarea, and the hidden last cell
					// carries the QUESTION row id.
					testmsg4 = testmsg4 + "<tr><td>" + questionid + "</td><td>" + questionnum + "</td><td><textarea rows='10' cols='130' style='resize: none;' readonly>" + questiondesc + "</textarea></td><td style='display: none'>" + tableid + "</td></tr>";
				}
				tyu21.Dispose();
				
				Label4.Text = testmsg4;
			}

			String testmsg15 = "";

			SqlConnection tyu22 = new SqlConnection(cs1);
			tyu22.Open();
			// Reviews are filtered by the raw id query value (idreceived, "0" when absent), not by
			// the LESSID read from the lesson row. They load even when no lesson is selected.
			SqlCommand Z1Query = new SqlCommand("SELECT * from REVIEW where lessid=@lessid");
			Z1Query.Parameters.AddWithValue("@lessid", idreceived);
			Z1Query.Connection = tyu22;
			SqlDataReader Z1Reader = Z1Query.ExecuteReader();
			while (Z1Reader.Read())
			{
                String review_date = HttpUtility.HtmlEncode(m.interpretDate(Z1Reader["review_date"].ToString()));
                String instructorid = Z1Reader["instructorid"].ToString();
				// Each review row makes one m.identifyMember call to turn instructorid into a
				// display name.
				String instructorname = HttpUtility.HtmlEncode(m.identifyMember(instructorid, cs1));
				String comments = HttpUtility.HtmlEncode(Z1Reader["comments"].ToString());
				testmsg15 += "<tr><td>" + review_date + "</td><td>" + instructorname + "</td><td>" + comments + "</td></tr>";
			}
			tyu22.Dispose();

			Label13.Text = testmsg15;

			String testmsg16 = "";

			SqlConnection tyu23 = new SqlConnection(cs1);
			tyu23.Open();
			SqlCommand Z2Query = new SqlCommand("SELECT * from FEEDBACK where lessid=@lessid");
			Z2Query.Parameters.AddWithValue("@lessid", idreceived);
			Z2Query.Connection = tyu23;
			SqlDataReader Z2Reader = Z2Query.ExecuteReader();
			while (Z2Reader.Read())
			{
                String feedback_date = HttpUtility.HtmlEncode(m.interpretDate(Z2Reader["feedback_date"].ToString()));
                String feedback_type = Z2Reader["feedback_type"].ToString();
				String feedback_type_receieved = "";
				SqlConnection tyu24 = new SqlConnection(cs1);
				tyu24.Open();
				// Each feedback row looks up its type name in feedback_types on its own
				// connection. With no match the cell is blank, and with several matches the last
				// one read wins.
				SqlCommand Z2aQuery = new SqlCommand("SELECT * from feedback_types where id=@typeid");
				Z2aQuery.Parameters.AddWithValue("@typeid", feedback_type);
				Z2aQuery.Connection = tyu24;
				SqlDataReader Z2aReader = Z2aQuery.ExecuteReader();
				while (Z2aReader.Read())
				{
					feedback_type_receieved = HttpUtility.HtmlEncode(Z2aReader["feedback_type"].ToString());
				}
				tyu24.Dispose();
				String comments = HttpUtility.HtmlEncode(Z2Reader["comments"].ToString());
				testmsg16 += "<tr><td>" + feedback_date + "</td><td>" + feedback_type_receieved + "</td><td>" + comments + "</td></tr>";
			}
			tyu23.Dispose();

			Label14.Text = testmsg16;
		}
	}
}
