<%@ Page Title="Review Reports" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="ReviewReports.cs" Inherits="PELVOZA.CAT.ReviewReports" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        // Each choice reloads the page with its query key; the export takes the same key.
        function report(query) { location.href = 'ReviewReports.aspx?' + query; }
        function byinstructor(v) { if (v !== '0') report('instructorid=' + encodeURIComponent(v)); }
        function bylessons() {
            var ids = Array.prototype.filter.call(document.getElementById('lessons').options, function (o) { return o.selected && o.value !== '0'; })
                .map(function (o) { return o.value; });
            if (ids.length === 0) alert('Select one or more lessons'); else report('lessid=' + ids.join(','));
        }
        function bydates() {
            var f = document.getElementById('dates');
            if (f.reportValidity()) report('startdate=' + encodeURIComponent(f.elements['startdate'].value) + '&enddate=' + encodeURIComponent(f.elements['enddate'].value));
        }
        function exportexcel() {
            var q = location.search;
            if (q === '' || q === '?') alert('Run a report first');
            else if (/[?&]lessid=/i.test(q)) location.href = 'ExportReviewReportsLessons.aspx' + q;
            else location.href = 'ExportReviewReports.aspx' + q;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Review Reports</h2>
    <p>
        <select id="instructors" onchange="byinstructor(this.value)"><asp:Label ID="Label1" runat="server"></asp:Label></select>
        <button type="button" onclick="report('all=reviews')">All Reviews</button>
        <button type="button" onclick="report('all=lessons')">All Lessons</button>
    </p>
    <p>
        <select id="lessons" multiple="multiple" size="8"><asp:Label ID="Label2" runat="server"></asp:Label></select>
        <button type="button" onclick="bylessons()">Selected Lessons</button>
    </p>
    <form id="dates" onsubmit="return false">
        <input type="date" name="startdate" required="required" /> to <input type="date" name="enddate" required="required" />
        <button type="button" onclick="bydates()">Date Range</button>
    </form>
    <p><button type="button" onclick="exportexcel()">Export to Excel <img src="../images/excel.png" style="width: 16px; height: 15px;" /></button></p>
    <table>
        <thead><tr><th>Lesson</th><th>Review Date</th><th>Instructor</th><th>Comments</th></tr></thead>
        <tbody><asp:Label ID="Label3" runat="server"></asp:Label></tbody>
    </table>
</asp:Content>
