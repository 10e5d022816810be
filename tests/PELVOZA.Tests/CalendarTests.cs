/*
 * Checks the calendar through its JSON feed. Events and time off posted as forms are read back
 * from getCalendardata.ashx by title, and their titles, dates, colours and detail links are
 * compared. Event parses the whole feed on each call and picks the single entry whose title starts
 * with the given text, because timed events carry their hours after the title. When nothing
 * matches, the result is a default JsonElement whose ValueKind is Undefined. Field reads one
 * string property.
 */
using System.Text.Json;

namespace PELVOZA.Tests;

public class CalendarTests
{
    // The feed's event whose title starts with the given one.
    static JsonElement Event(Site s, string title) =>
        JsonDocument.Parse(s.Get("calendar/getCalendardata.ashx")).RootElement.EnumerateArray()
            .SingleOrDefault(e => e.GetProperty("title").GetString().StartsWith(title));

    static string Field(JsonElement e, string name) => e.GetProperty(name).GetString();

    [Fact]
    public void AddedEventsAreInTheFeedColouredByTypeAndEndingTheDayAfter()
    {
        var s = Site.Member();
        string page = s.Get("calendar/Calendar.aspx");
        Assert.Contains("getCalendardata.ashx", page);
        Assert.Contains("action=\"addevent.aspx\"", page);
        // Each event type pairs with a background colour and a text colour in the feed.
        var types = new[] { ("Meeting", "maroon", "white"), ("Conference", "darkorange", "black"), ("Holiday", "purple", "white") };
        foreach (var (type, color, text) in types)
        {
            string title = Site.Unique(type);
            // The start date is sent as yyyy-MM-dd and the end date as MM/dd/yyyy, and both are
            // read. Holiday gets no start time.
            Assert.Contains("Event Added", s.Post("calendar/addevent.aspx", ("title", title), ("description", "d"), ("eventtype", type),
                ("startdate", "2026-06-01"), ("enddate", "06/02/2026"), ("starttime", type == "Holiday" ? "" : "09:00"), ("endtime", "10:00")));
            var e = Event(s, title);
            // A timed event gets " (start - end)" appended to its title, while the untimed Holiday
            // keeps the bare title.
            Assert.Equal(type == "Holiday" ? title : title + " (09:00 - 10:00)", Field(e, "title"));
            // The feed's end is one day past the end date that was entered.
            Assert.Equal(("2026-06-01", "2026-06-03"), (Field(e, "start"), Field(e, "end")));
            Assert.Equal((color, text), (Field(e, "color"), Field(e, "textColor")));
            // The url opens the detail page for the event's own id.
            Assert.Equal("../calendar/showeventdata.aspx?id=" + Field(e, "id"), Field(e, "url"));
        }
    }

    [Fact]
    public void TimeOffIsTitledWithTheMembersName()
    {
        string last = Site.Unique("Off");
        var s = Site.Member("Tina", last);
        string title = "Tina " + last + " Time Off";
        // The calendar page pre-fills the time-off title with the member's first and last name
        // followed by "Time Off".
        Assert.Contains("value='" + title + "'", s.Get("calendar/Calendar.aspx"));
        Assert.Contains("Time Off Added", s.Post("calendar/addtimeoff.aspx", ("timeofftitle", title), ("timeoffdescription", "beach"),
            ("timeoffstartdate", "07/10/2026"), ("timeoffenddate", "07/12/2026"), ("timeoffstarttime", ""), ("timeoffendtime", "")));
        var e = Event(s, title);
        // Time off is dark blue, and it too ends one day after the last day entered.
        Assert.Equal((title, "2026-07-10", "2026-07-13", "darkblue"), (Field(e, "title"), Field(e, "start"), Field(e, "end"), Field(e, "color")));
        // The url is relative to a calendar page, so "../" is cut before requesting it. The detail
        // page marks the entry with a hidden Time Off value.
        Assert.Contains("type='hidden' value='Time Off'", s.Get(Field(e, "url").Replace("../", "")));
    }

    [Fact]
    public void EventOpensThenIsEditedAndDeleted()
    {
        var s = Site.Member("Eve", "Editor");
        string title = Site.Unique("Review");
        s.Post("calendar/addevent.aspx", ("title", title), ("description", "first"), ("eventtype", "Meeting"),
            ("startdate", "08/03/2026"), ("enddate", "08/03/2026"), ("starttime", ""), ("endtime", ""));
        // The id comes from the feed, not from the add response.
        string id = Field(Event(s, title), "id");
        string page = s.Get("calendar/showeventdata.aspx?id=" + id);
        // Dates on the detail page spell out the month.
        Assert.Contains("<td style='width: 350px;'>August 3, 2026</td>", page);
        Assert.Contains("Eve Editor (" + s.User + ")", page);
        // The page carries the id in a hidden editid field for the edit form, plus a delete link.
        Assert.Contains("<input id='editid' name='editid' type='hidden' value='" + id + "' />", page);
        Assert.Contains("action=\"editevent.aspx\"", page);
        Assert.Contains("deleteevent.aspx?id=", page);

        var editor = Site.Member("Ed", "Other");
        // A different member edits, which lets the page show a modifier distinct from the creator.
        Assert.Contains("Event Updated", editor.Post("calendar/editevent.aspx", ("editid", id), ("title", title + "x"), ("description", "second"),
            ("eventtype", "Conference"), ("startdate", "08/04/2026"), ("enddate", "08/06/2026"), ("starttime", "13:00"), ("endtime", "14:00")));
        var e = Event(s, title);
        // The edited event takes the new times in its title, Conference colouring, and an end one
        // day after the new last day.
        Assert.Equal((title + "x (13:00 - 14:00)", "2026-08-04", "2026-08-07", "darkorange"), (Field(e, "title"), Field(e, "start"), Field(e, "end"), Field(e, "color")));
        page = s.Get("calendar/showeventdata.aspx?id=" + id);
        Assert.Contains("second", page);
        Assert.Contains("Modified By:</b>&nbsp;</td><td style='width: 350px;'>Ed Other (" + editor.User + ")", page);

        // Signed out, the event is neither changed nor deleted.
        Assert.Contains("Session Timeout", new Site().Post("calendar/editevent.aspx", ("editid", id), ("title", "gone"), ("description", "gone")));
        // Both signed-out requests answer Session Timeout, and the next line shows that the title
        // was left unchanged.
        Assert.Contains("Session Timeout", new Site().Get("calendar/deleteevent.aspx?id=" + id));
        Assert.Equal(title + "x (13:00 - 14:00)", Field(Event(s, title), "title"));
        Assert.Contains("Event Deleted", s.Get("calendar/deleteevent.aspx?id=" + id));
        // After deletion, no feed entry matches, so Event gives back the default element.
        Assert.Equal(JsonValueKind.Undefined, Event(s, title).ValueKind);
    }
}
