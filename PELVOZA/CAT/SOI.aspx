<%@ Page Title="SOI" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="SOI.aspx.cs" Inherits="PELVOZA.CAT.SOI" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script src="cat.js"></script>
    <script>
        function picksoi(v) { location.href = 'SOI.aspx?id=' + v; }
        function viewMI() { location.href = 'viewMI.aspx?id=' + encodeURIComponent(qs('id')) + '&CTSID=0'; }
        function addLesson() {
            var f = document.getElementById('addlesson');
            if (f.elements['LESSID'].value === '0') alert('Select a lesson first'); else f.requestSubmit();
        }
        function deletedata() {
            var id = selectedcell('soilessons', 5);
            if (id !== null && confirm('Remove this lesson from the SOI?'))
                location.href = 'removelesson.aspx?selid=' + id + '&soiid=' + encodeURIComponent(qs('id'));
        }
        document.addEventListener('DOMContentLoaded', function () {
            choose('soipicker', qs('id'));
            document.getElementById('soiid').value = qs('id');
            document.getElementById('soipart').style.display = (qs('id') || '0') === '0' ? 'none' : '';
        });
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <select id="soipicker" onchange="picksoi(this.value)"><asp:Label ID="Label3" runat="server"></asp:Label></select>
    <asp:Label ID="Label5" runat="server"></asp:Label>
    <div id="soipart">
        <table>
            <thead><tr><th>SOI</th><th>Title</th><th>Date</th></tr></thead>
            <tbody><tr><asp:Label ID="Label1" runat="server"></asp:Label></tr></tbody>
        </table>
        <asp:Label ID="Label6" runat="server"></asp:Label>
        <asp:Label ID="Label7" runat="server"></asp:Label>
        <form id="addlesson" method="post" action="addLesson.aspx">
            <input type="hidden" name="soiid" id="soiid" />
            <select name="LESSID" required="required"><asp:Label ID="Label4" runat="server"></asp:Label></select>
        </form>
        <table id="soilessons" class="rows">
            <thead><tr><th>Number</th><th>Title</th><th>Rev</th><th>Rev Date</th><th>Status</th></tr></thead>
            <tbody><asp:Label ID="Label2" runat="server"></asp:Label></tbody>
        </table>
    </div>
</asp:Content>
