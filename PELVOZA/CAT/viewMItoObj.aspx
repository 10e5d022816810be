<%@ Page Title="Objective MIs" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="viewMItoObj.aspx.cs" Inherits="PELVOZA.CAT.viewMItoObj" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script src="cat.js"></script>
    <script>
        function keys() { return 'lessid=' + encodeURIComponent(qs('lessid')) + '&SOIID=' + encodeURIComponent(qs('SOIID')) + '&OBJID=' + encodeURIComponent(qs('objid')); }
        function picksoi(v) { location.href = 'viewMItoObj.aspx?lessid=' + encodeURIComponent(qs('lessid')) + '&objid=' + encodeURIComponent(qs('objid')) + '&SOIID=' + v; }
        // The MIIDs (first column) of the selected rows.
        function selectedmis() {
            var ids = selectedrows('mis').map(function (r) { return r.cells[0].textContent; });
            if (ids.length === 0) alert('Select one or more rows first');
            return ids;
        }
        function addMI() { var ids = selectedmis(); if (ids.length) location.href = 'addMItoObj.aspx?id=' + ids.join(',') + '&' + keys(); }
        function removeMI() { var ids = selectedmis(); if (ids.length) location.href = 'removeMIfromObj.aspx?id=' + ids.join(',') + '&' + keys(); }
        document.addEventListener('DOMContentLoaded', function () {
            choose('soipicker', qs('SOIID'));
            document.getElementById('lessonlink').href = 'Lesson.aspx?id=' + encodeURIComponent(qs('lessid')) + '&objid=' + encodeURIComponent(qs('objid')) + '&questionid=1&tabid=2';
        });
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="Label3" runat="server"></asp:Label>
    <a id="lessonlink" href="Lesson.aspx">Back to the lesson</a><br />
    <select id="soipicker" onchange="picksoi(this.value)"><asp:Label ID="Label2" runat="server"></asp:Label></select><br /><br />
    <asp:Label ID="Label4" runat="server"></asp:Label>
    <table id="mis" class="rows" data-multi="data-multi">
        <thead><tr><th>MI</th><th>Description</th><th>Applies</th><th>SOI MI</th></tr></thead>
        <tbody><asp:Label ID="Label1" runat="server"></asp:Label></tbody>
    </table>
</asp:Content>
