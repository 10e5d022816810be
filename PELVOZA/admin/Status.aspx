<%@ Page Title="Task Statuses" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="~/admin/smartsheet/Status.aspx.cs" Inherits="PELVOZA.admin.smartsheet.Status" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        function pickrow(e) {
            var tr = e.target.closest('tr'); if (!tr) return;
            for (var r of tr.parentNode.rows) r.className = '';
            tr.className = 'selected';
            var f = document.getElementById('editform');
            f.editstatusname.value = tr.cells[0].textContent; f.editid.value = tr.cells[1].textContent;
        }
        function deleterow() {
            var id = document.getElementById('editform').editid.value;
            if (!id) alert('Select a row');
            else if (confirm('Delete this status?')) window.location.href = 'deletestatus.aspx?selid=' + id;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Task Statuses</h2>
    <p><a href="Projects.aspx">Projects</a> | <a href="Phases.aspx">Phases</a> | <a href="Status.aspx">Task Statuses</a> | <a href="Tasks.aspx">Tasks</a></p>
    <table>
        <thead><tr><th>Name</th></tr></thead>
        <tbody onclick="pickrow(event)">
            <asp:Label ID="Label1" runat="server"></asp:Label>
        </tbody>
    </table>
    <h3>New</h3>
    <form method="post" action="addstatus.aspx">
        <input type="text" name="statusname" placeholder="Name" required="required" />
        <input type="submit" value="Add" />
    </form>
    <h3>Selected</h3>
    <form id="editform" method="post" action="editstatus.aspx">
        <input type="hidden" name="editid" />
        <input type="text" name="editstatusname" placeholder="Name" required="required" />
        <input type="submit" value="Rename" />
        <input type="button" value="Delete" onclick="deleterow()" />
    </form>
</asp:Content>
