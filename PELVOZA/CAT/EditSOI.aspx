<%@ Page Title="SOI Manager" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="EditSOI.aspx.cs" Inherits="PELVOZA.CAT.EditSOI" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script src="cat.js"></script>
    <script>
        function isodate(d) { var m = /^(\d\d)\/(\d\d)\/(\d{4})$/.exec(d || ''); return m ? m[3] + '-' + m[1] + '-' + m[2] : ''; }
        function editdata() {
            var rows = selectedrows('sois');
            if (rows.length === 0) { alert('Select a row first'); return; }
            var c = rows[0].cells, f = document.getElementById('editsoi');
            f.elements['editid'].value = c[8].textContent;
            f.elements['EditSOITitle'].value = c[1].textContent;
            f.elements['EditSOIDate'].value = isodate(c[2].textContent);
            f.elements['EditSOINote'].value = c[5].textContent;
            f.elements['EditSOIStatus'].value = c[6].textContent;
            f.elements['EditAirframe'].value = c[7].textContent;
            f.style.display = 'block';
        }
        function deletedata() {
            var id = selectedcell('sois', 8);
            if (id !== null && confirm('Delete this SOI and its lesson and MI links?')) location.href = 'deleteSOI.aspx?selid=' + id;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>SOI Manager</h2>
    <a href="SOI.aspx?id=0">Back to the SOIs</a>
    <form method="post" action="addSOI.aspx">
        <input type="text" name="SOITitle" placeholder="SOI Title" required="required" />
        <input type="date" name="SOIDate" />
        <select name="SOIStatus" required="required"><asp:Label ID="Label2" runat="server"></asp:Label></select>
        <select name="Airframe" required="required"><asp:Label ID="Label3" runat="server"></asp:Label></select>
        <input type="text" name="SOINote" placeholder="Note" />
        <input type="submit" value="Add SOI" />
    </form>
    <button type="button" onclick="editdata()">Edit Row</button>
    <button type="button" onclick="deletedata()">Delete Row</button>
    <form id="editsoi" method="post" action="editSOIrow.aspx" style="display: none">
        <input type="hidden" name="editid" />
        <input type="text" name="EditSOITitle" required="required" />
        <input type="date" name="EditSOIDate" />
        <select name="EditSOIStatus" required="required"><asp:Label ID="Label4" runat="server"></asp:Label></select>
        <select name="EditAirframe" required="required"><asp:Label ID="Label5" runat="server"></asp:Label></select>
        <input type="text" name="EditSOINote" />
        <input type="submit" value="Save SOI" />
    </form>
    <table id="sois" class="rows">
        <thead><tr><th>SOI</th><th>Title</th><th>Date</th><th>Status</th><th>Airframe</th><th>Note</th></tr></thead>
        <tbody><asp:Label ID="Label1" runat="server"></asp:Label></tbody>
    </table>
</asp:Content>
