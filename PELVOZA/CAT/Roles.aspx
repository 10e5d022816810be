<%@ Page Title="Role Editor" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="Roles.aspx.cs" Inherits="PELVOZA.CAT.Roles" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <style>
        #rows tr.selected { background-color: #9cf; }
        .hidden { display: none; }
    </style>
    <script>
        // Row selection; the cells are name, role, status and the hidden role id and member id.
        var selected = null;
        document.addEventListener('DOMContentLoaded', function () {
            document.getElementById('rows').addEventListener('click', function (e) {
                var tr = e.target.closest('tr');
                if (!tr) return;
                if (selected) selected.className = '';
                selected = tr;
                tr.className = 'selected';
            });
        });
        function member() {
            if (!selected) { alert('Select a row first'); return null; }
            return selected.cells[4].textContent;
        }
        function editdata() {
            var id = member();
            if (id == null) return;
            document.getElementById('editid').value = id;
            document.getElementById('editname').textContent = selected.cells[0].textContent;
            document.getElementById('editcatroles').value = selected.cells[3].textContent;
            document.getElementById('editform').className = '';
        }
        function changestatus() {
            var id = member();
            if (id != null) window.location.href = 'changecatrolestatus.aspx?selid=' + encodeURIComponent(id);
        }
        function removerole() {
            var id = member();
            if (id != null && confirm('Remove the CAT role of ' + selected.cells[0].textContent + '?'))
                window.location.href = 'removecatrole.aspx?selid=' + encodeURIComponent(id);
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Role Editor</h2>
    <form method="post" action="addcatmember.aspx">
        <h3>Add CAT Member</h3>
        <select name="members" required="required"><asp:Label ID="Label2" runat="server"></asp:Label></select>
        <select name="catroles" required="required"><asp:Label ID="Label3" runat="server"></asp:Label></select>
        <input type="submit" value="Add" />
    </form>
    <br />
    <button class="button" onclick="editdata()">Edit Role</button>&nbsp;
    <button class="button" onclick="changestatus()">Active/Inactive</button>&nbsp;
    <button class="button" onclick="removerole()">Remove Role</button>
    <form id="editform" class="hidden" method="post" action="editcatmember.aspx">
        <h3>Edit CAT Role: <span id="editname"></span></h3>
        <input type="hidden" id="editid" name="editid" />
        <select id="editcatroles" name="editcatroles" required="required"><asp:Label ID="Label5" runat="server"></asp:Label></select>
        <input type="submit" value="Update" />
    </form>
    <table>
        <thead><tr><th>Member</th><th>Role</th><th>Status</th></tr></thead>
        <tbody id="rows"><asp:Label ID="Label1" runat="server"></asp:Label></tbody>
    </table>
</asp:Content>
