<%@ Page Title="Deleted Items" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="DeletedItems.aspx.cs" Inherits="PELVOZA.smartsheet.DeletedItems" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        // The clicked row of the deleted resources; cell 3 holds the resource id.
        var selected = null;
        function selectrow(e) {
            var tr = e.target.closest('tr');
            if (!tr) return;
            if (selected) selected.className = '';
            selected = tr;
            tr.className = 'selected';
        }
        function restoredata() {
            if (!selected) { alert('Please select a resource'); return; }
            window.location.href = 'restoreresource.aspx?id=' + encodeURIComponent(selected.cells[3].textContent);
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div style="float: left; width: 200px;">
        <h3>Smartsheet</h3>
        <a href="Smartsheet.aspx">Resources</a><br />
        <a href="DeletedItems.aspx">Deleted Items</a><br />
        <a href="WorkSpacesProfiles.aspx?id=menu">Workspaces</a>
        <asp:Label ID="WorkspacesLabel" runat="server"></asp:Label>
    </div>
    <div style="margin-left: 220px;">
        <h2>Deleted Items</h2>
        <button type="button" onclick="restoredata()">Restore</button>
        <br /><br />
        <table id="example">
            <thead><tr><th>Title</th><th>Deleted By</th><th>Deleted On</th><th style="display: none">ID</th></tr></thead>
            <tbody onclick="selectrow(event)">
                <asp:Label ID="Label1" runat="server"></asp:Label>
            </tbody>
        </table>
    </div>
</asp:Content>
