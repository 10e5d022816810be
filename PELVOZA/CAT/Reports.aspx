<%@ Page Title="CAT Reports" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="Reports/Reports.aspx.cs" Inherits="PELVOZA.CAT.Reports.Reports" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        function picked(id) {
            var v = document.getElementById(id).value;
            if (v === '0') { alert('Make a selection first'); return null; }
            return encodeURIComponent(v);
        }
        // The PDF opens in its own window (the verification's error path closes that window).
        function fea(id, type) { var v = picked(id); if (v) window.open('rptFEA.aspx?lessid=' + v + '&type=' + type); }
        function pubreport() { var v = picked('pubs'); if (v) location.href = 'PubReport.aspx?pubid=' + v; }
        function soireport(id, n) { var v = picked(id); if (v) location.href = 'SOIReport' + n + '.aspx?soiid=' + v; }
        function audit1() { location.href = 'AuditReport1.aspx'; }
        function audit2() { location.href = 'AuditReport2.aspx'; }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>CAT Reports</h2>
    <h3>Lesson Front End Analysis (PDF)</h3>
    <p>
        <select id="fealesson"><asp:Label ID="Label1" runat="server"></asp:Label></select>
        <button type="button" onclick="fea('fealesson', 1)">FEA</button>
        <button type="button" onclick="fea('fealesson', 3)">FEA (FOUO)</button>
    </p>
    <p>
        <select id="mesllesson"><asp:Label ID="Label2" runat="server"></asp:Label></select>
        <button type="button" onclick="fea('mesllesson', 2)">FEA with Performance MESL</button>
    </p>
    <p>
        <select id="verifylesson"><asp:Label ID="Label3" runat="server"></asp:Label></select>
        <button type="button" onclick="fea('verifylesson', 4)">Lesson Verification</button>
    </p>
    <h3>Publication (Excel)</h3>
    <p>
        <select id="pubs"><asp:Label ID="Label4" runat="server"></asp:Label></select>
        <button type="button" onclick="pubreport()">Lessons using the Publication</button>
    </p>
    <h3>SOI (Excel)</h3>
    <p>
        <select id="soicontents"><asp:Label ID="Label5" runat="server"></asp:Label></select>
        <button type="button" onclick="soireport('soicontents', 1)">SOI Lessons, Objectives, Questions and MIs</button>
    </p>
    <p>
        <select id="soilessons"><asp:Label ID="Label6" runat="server"></asp:Label></select>
        <button type="button" onclick="soireport('soilessons', 2)">SOI Lessons</button>
    </p>
    <p><button type="button" onclick="location.href = 'SOIReport3.aspx'">All SOIs' Lessons</button></p>
    <asp:Label ID="Label7" runat="server"></asp:Label>
</asp:Content>
