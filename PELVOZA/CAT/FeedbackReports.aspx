<%@ Page Title="Feedback Reports" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="FeedbackReports.aspx.cs" Inherits="PELVOZA.CAT.FeedbackReports" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        // Each choice reloads the page with its query key; the export takes the same key.
        function report(query) { location.href = 'FeedbackReports.aspx?' + query; }
        function bytype(v) { if (v !== '0') report('feedbacktypeid=' + encodeURIComponent(v)); }
        function bylessons() {
            var ids = Array.prototype.filter.call(document.getElementById('lessons').options, function (o) { return o.selected && o.value !== '0'; })
                .map(function (o) { return o.value; });
            if (ids.length === 0) alert('Select one or more lessons'); else report('lessid=' + ids.join(','));
        }
        function bydates() {
            var f = document.getElementById('dates');
            if (f.reportValidity()) report('startdate=' + encodeURIComponent(f.elements['startdate'].value) + '&enddate=' + encodeURIComponent(f.elements['enddate'].value));
        }
        function bytcp(v) { if (v !== '') report('tcp=' + v); }
        function exportexcel() {
            var q = location.search;
            if (q === '' || q === '?') alert('Run a report first');
            else if (/[?&]lessid=/i.test(q)) location.href = 'ExportFeedbackReportsLessons.aspx' + q;
            else location.href = 'ExportFeedbackReports.aspx' + q;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Feedback Reports</h2>
    <p>
        <select id="types" onchange="bytype(this.value)"><asp:Label ID="Label1" runat="server"></asp:Label></select>
        <button type="button" onclick="report('all=true')">All Feedback</button>
        <select id="tcp" onchange="bytcp(this.value)"><option value="">TCP Requested?</option><option value="1">Yes</option><option value="0">No</option></select>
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
        <thead><tr><th>Lesson</th><th>Date</th><th>Type</th><th>Primary Instructor</th><th>Alternate Instructor</th><th>TCP</th><th>Comments</th></tr></thead>
        <tbody><asp:Label ID="Label3" runat="server"></asp:Label></tbody>
    </table>
</asp:Content>
