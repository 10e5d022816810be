<%@ Page Title="Categories" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="Categories.aspx.cs" Inherits="PELVOZA.CAT.Categories" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <style>
        #rows tr.selected { background-color: #9cf; }
        .hidden { display: none; }
    </style>
    <script>
        // Row selection; the cells are TOPICID, TOPIC and the hidden table id.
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
        function show(id) {
            ['addform', 'editform'].forEach(function (f) { document.getElementById(f).className = f == id ? '' : 'hidden'; });
        }
        function addCAT() { show('addform'); }
        function editdata() {
            if (!selected) { alert('Select a row first'); return; }
            document.getElementById('editid').value = selected.cells[2].textContent;
            document.getElementById('EditTOPIC').value = selected.cells[1].textContent;
            show('editform');
        }
        function deletedata() {
            if (!selected) { alert('Select a row first'); return; }
            if (confirm('Delete this category?'))
                window.location.href = 'deleteCAT.aspx?selid=' + encodeURIComponent(selected.cells[2].textContent);
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Categories</h2>
    <asp:Label ID="Label2" runat="server"></asp:Label>
    <form id="addform" class="hidden" method="post" action="addCAT.aspx">
        <h3>Add Category</h3>
        <input type="text" name="TOPIC" placeholder="Category" required="required" />
        <input type="submit" value="Add" />
    </form>
    <form id="editform" class="hidden" method="post" action="editCATrow.aspx">
        <h3>Edit Category</h3>
        <input type="hidden" id="editid" name="editid" />
        <input type="text" id="EditTOPIC" name="EditTOPIC" placeholder="Category" required="required" />
        <input type="submit" value="Update" />
    </form>
    <table>
        <thead><tr><th>ID</th><th>Category</th></tr></thead>
        <tbody id="rows"><asp:Label ID="Label1" runat="server"></asp:Label></tbody>
    </table>
</asp:Content>
