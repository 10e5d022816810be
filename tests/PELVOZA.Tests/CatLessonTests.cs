namespace PELVOZA.Tests;

// CAT lessons, objectives, questions, SOIs, CTS and MIs (issue 9).
public class CatLessonTests
{
    // The first CAT administrator: no page can grant catroles 1 before one exists.
    public static Site Admin()
    {
        var s = Site.Member("Cat");
        Site.Sql($"update MEMBERS set catroles=1, catrole_status=1 where id={s.Id}");
        return s;
    }

    // Adds a lesson through the lesson list's form and gives back its LESSID.
    public static string NewLesson(Site s, string title, params (string, string)[] more)
    {
        var fields = new List<(string, string)> { ("LESSNUMBER", "N-" + title), ("LESSTITLE", title), ("REV", "1"), ("REVDATE", "01/02/2024"),
            ("MEDIATYPE", "1"), ("SUBTYPE", ""), ("FEADATE", "03/04/2024"), ("STATUS", "1"), ("CLASSIFICATION", "1"), ("ICWL", ""),
            ("LESSNOTE", ""), ("MESL", ""), ("MP", "2"), ("PRIMARYINSTRUCTOR", ""), ("ALTERNATEINSTRUCTOR", "") };
        fields.AddRange(more);
        Assert.Contains("New Lesson Added", s.Post("CAT/NewLesson.aspx", fields.ToArray()));
        return Site.Sql($"select LESSID from LESSON where LESSTITLE='{title}'");
    }

    // A new key is the newest row's key + 1, and 1 on an empty table (0 means "nothing chosen").
    static void NewKey(string table, string key, string where, Action add)
    {
        bool empty = Site.Sql($"select count(*) from {table}") == "0";
        add();
        string k = Site.Sql($"select {key} from {table} where {where}");
        Assert.NotEqual("0", k);
        if (empty) Assert.Equal("1", k);
    }

    [Fact]
    public void NewKeysStartAtOne()
    {
        var s = Admin();
        string t = Site.Unique("First");
        string lessid = null;
        NewKey("LESSON", "LESSID", $"LESSTITLE='{t}'", () => lessid = NewLesson(s, t));
        NewKey("OBJECTIVES", "OBJID", $"OBJDESC='{t}'", () => s.Post("CAT/addOBJ.aspx", ("Desc", t), ("RPL", ""), ("lessid", lessid)));
        NewKey("SOI", "SOIID", $"SOITITLE='{t}'", () => s.Post("CAT/addSOI.aspx", ("SOITitle", t), ("SOINote", ""), ("SOIDate", "05/06/2024"), ("SOIStatus", "1"), ("Airframe", "2")));
        NewKey("CTS", "CTSID", $"CTSAIRFRAMEIku='{t}'", () => s.Post("CAT/addCTS.aspx", ("Desc", t), ("RelDate", "05/06/2024")));
    }
}
