<%@ Page Title="CTS" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="CTS.aspx.cs" Inherits="PELVOZA.CAT.CTS" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script src="cat.js"></script>
    <script>
        function pickcts(v) { location.href = 'CTS.aspx?id=' + v; }
        function addMI() { document.getElementById('addmi').requestSubmit(); }
        function editdata() {
            var rows = selectedrows('mis');
            if (rows.length === 0) { alert('Select a row first'); return; }
            var c = rows[0].cells, f = document.getElementById('editmi');
            f.elements['editid'].value = c[2].textContent;
            f.elements['EditMIID'].value = c[0].textContent;
            f.elements['EditDesc'].value = c[1].textContent;
            f.style.display = 'block';
        }
        function deletedata() {
            var id = selectedcell('mis', 2);
            if (id !== null && confirm('Delete this MI?')) location.href = 'deleteitem.aspx?selid=' + id + '&ctsid=' + encodeURIComponent(qs('id'));
        }
        function importdata() { document.getElementById('importmi').style.display = 'block'; }
        document.addEventListener('DOMContentLoaded', function () {
            choose('ctspicker', qs('id'));
            document.querySelectorAll('.ctsid').forEach(function (f) { f.value = qs('id'); });
            document.getElementById('ctspart').style.display = (qs('id') || '0') === '0' ? 'none' : '';
        });
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <select id="ctspicker" onchange="pickcts(this.value)"><asp:Label ID="Label3" runat="server"></asp:Label></select>
    <asp:Label ID="Label4" runat="server"></asp:Label>
    <div id="ctspart">
        <table>
            <thead><tr><th>CTS</th><th>Name</th><th>Release Date</th></tr></thead>
            <tbody><tr><asp:Label ID="Label1" runat="server"></asp:Label></tr></tbody>
        </table><br />
        <asp:Label ID="Label5" runat="server"></asp:Label>
        <form id="addmi" method="post" action="addMI.aspx">
            <input type="hidden" name="CTSID" class="ctsid" />
            <input type="text" name="Desc" placeholder="New MI" required="required" />
        </form>
        <form id="editmi" method="post" action="editMIrow.aspx" style="display: none">
            <input type="hidden" name="editid" />
            <input type="number" name="EditMIID" required="required" />
            <input type="text" name="EditDesc" required="required" />
            <input type="submit" value="Save MI" />
        </form>
        <form id="importmi" method="post" action="importMIdata.aspx" enctype="multipart/form-data" style="display: none">
            <input type="hidden" name="ctsid" class="ctsid" />
            Excel sheet with the columns Id and MIDESC: <input type="file" name="myfile" accept=".xls,.xlsx" required="required" />
            <input type="submit" value="Import" />
        </form>
        <table id="mis" class="rows">
            <thead><tr><th>MI</th><th>Description</th></tr></thead>
            <tbody><asp:Label ID="Label2" runat="server"></asp:Label></tbody>
        </table>
    </div>
</asp:Content>
