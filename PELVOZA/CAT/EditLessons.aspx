<%@ Page Title="Lessons" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="EditLessons.aspx.cs" Inherits="PELVOZA.CAT.EditLessons" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script src="cat.js"></script>
    <script>
        var lessons = [];
        var airframes = ['AC130J', 'HC130J', 'MC130J', 'UH1N', 'HH60', 'CV22', 'FTRUCKER'];
        function isodate(d) { var m = /^(\d\d)\/(\d\d)\/(\d{4})$/.exec(d || ''); return m ? m[3] + '-' + m[1] + '-' + m[2] : ''; }
        function loadlessons() {
            var xhr = new XMLHttpRequest();
            xhr.open('GET', 'getlessons.asmx/GetLessons');
            xhr.onload = function () {
                lessons = JSON.parse(xhr.responseText);
                var body = document.getElementById('lessonrows');
                lessons.forEach(function (l, i) {
                    var tr = document.createElement('tr');
                    tr.dataset.index = i;
                    [l.LESSNUMBER, l.LESSTITLE, l.REV, l.REVDATE, l.MEDIA, l.SUBTYPE, l.FEADATE, l.LESS_STATUS, l.LESS_CLASSIFICATION,
                     l.ICWL, l.MP, null, l.PRIMARY_INSTRUCTOR, l.ALTERNATE_INSTRUCTOR, l.LESSNOTE, l.MESL].forEach(function (v) {
                        var td = document.createElement('td');
                        if (v === null) td.innerHTML = l.Airframes; else td.textContent = v;
                        tr.appendChild(td);
                    });
                    body.appendChild(tr);
                });
            };
            xhr.send();
        }
        function showform(action) {
            var f = document.getElementById('lessonform');
            f.action = action;
            f.style.display = 'block';
            return f;
        }
        function newlesson() { showform('NewLesson.aspx').reset(); document.getElementById('lessonid').value = ''; }
        function editlesson() {
            var rows = selectedrows('lessons');
            if (rows.length === 0) { alert('Select a row first'); return; }
            var l = lessons[rows[0].dataset.index], f = showform('UpdateLesson.aspx');
            var values = {
                lessonid: l.Id, LESSNUMBER: l.LESSNUMBER, LESSTITLE: l.LESSTITLE, REV: l.REVNUMBER, REVDATE: isodate(l.REVDATE),
                MEDIATYPE: l.MEDIANUMBER, SUBTYPE: l.SUBTYPENUMBER, FEADATE: isodate(l.FEADATE), STATUS: l.STATUSNUMBER,
                CLASSIFICATION: l.CLASSNUMBER, ICWL: l.ICWL, LESSNOTE: l.LESSNOTE, MESL: l.MESL, MP: l.MPNUMBER,
                PRIMARYINSTRUCTOR: l.PRIMARY_INSTRUCTOR_NUMBER, ALTERNATEINSTRUCTOR: l.ALTERNATE_INSTRUCTOR_NUMBER
            };
            for (var n in values) f.elements[n].value = values[n] || '';
            airframes.forEach(function (a) { f.elements['FORM' + a].checked = l[a] === 'True'; });
        }
        function deletelesson() {
            var rows = selectedrows('lessons');
            if (rows.length === 0) { alert('Select a row first'); return; }
            if (confirm('Delete this lesson?')) location.href = 'deleteLesson.aspx?selid=' + lessons[rows[0].dataset.index].Id;
        }
        document.addEventListener('DOMContentLoaded', loadlessons);
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Lessons</h2>
    <button type="button" onclick="newlesson()">Add New</button>
    <button type="button" onclick="editlesson()">Edit Row</button>
    <button type="button" onclick="deletelesson()">Delete Row</button>
    <form id="lessonform" method="post" action="NewLesson.aspx" style="display: none">
        <input type="hidden" name="lessonid" id="lessonid" />
        <input type="text" name="LESSNUMBER" placeholder="Lesson Number" required="required" />
        <input type="text" name="LESSTITLE" placeholder="Lesson Title" required="required" /><br />
        Rev <select name="REV" required="required"><asp:Label ID="Label2" runat="server"></asp:Label></select>
        Rev Date <input type="date" name="REVDATE" />
        Media Type <select name="MEDIATYPE" required="required"><asp:Label ID="Label3" runat="server"></asp:Label></select>
        Subtype <select name="SUBTYPE"><asp:Label ID="Label14" runat="server"></asp:Label></select>
        FEA Date <input type="date" name="FEADATE" /><br />
        Status <select name="STATUS" required="required"><asp:Label ID="Label4" runat="server"></asp:Label></select>
        Classification <select name="CLASSIFICATION" required="required"><asp:Label ID="Label5" runat="server"></asp:Label></select>
        ICWL <select name="ICWL"><asp:Label ID="Label6" runat="server"></asp:Label></select>
        MP <select name="MP"><asp:Label ID="Label12" runat="server"></asp:Label></select><br />
        Primary Instructor <select name="PRIMARYINSTRUCTOR"><asp:Label ID="Label16" runat="server"></asp:Label></select>
        Alternate Instructor <select name="ALTERNATEINSTRUCTOR"><asp:Label ID="Label17" runat="server"></asp:Label></select><br />
        <textarea name="LESSNOTE" placeholder="Note"></textarea>
        <textarea name="MESL" placeholder="MESL"></textarea><br />
        Airframes:
        <label><input type="checkbox" name="FORMAC130J" />AC130J</label>
        <label><input type="checkbox" name="FORMHC130J" />HC130J</label>
        <label><input type="checkbox" name="FORMMC130J" />MC130J</label>
        <label><input type="checkbox" name="FORMUH1N" />UH1N</label>
        <label><input type="checkbox" name="FORMHH60" />HH60</label>
        <label><input type="checkbox" name="FORMCV22" />CV22</label>
        <label><input type="checkbox" name="FORMFTRUCKER" />Ft Rucker</label><br />
        <input type="submit" value="Save" />
    </form>
    <table id="lessons" class="rows">
        <thead><tr><th>Number</th><th>Title</th><th>Rev</th><th>Rev Date</th><th>Media</th><th>Subtype</th><th>FEA Date</th><th>Status</th>
            <th>Classification</th><th>ICWL</th><th>MP</th><th>Airframes</th><th>Primary Instructor</th><th>Alternate Instructor</th><th>Note</th><th>MESL</th></tr></thead>
        <tbody id="lessonrows"></tbody>
    </table>
</asp:Content>
