<%@ Page Title="Smartsheet Projects" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="Projects.aspx.cs" Inherits="PELVOZA.admin.Projects" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        function pickrow(e) {
            var tr = e.target.closest('tr'); if (!tr) return;
            for (var r of tr.parentNode.rows) r.className = '';
            tr.className = 'selected';
            var f = document.getElementById('editform');
            f.editprojectname.value = tr.cells[3].textContent; f.editid.value = tr.cells[8].textContent;
        }
        function deleteproject() {
            var id = document.getElementById('editform').editid.value;
            if (!id) alert('Select a project');
            else if (confirm('Delete this project and its progress?')) window.location.href = 'deleteproject.aspx?selid=' + id;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Smartsheet Projects</h2>
    <p><a href="Phases.aspx">Phases</a> | <a href="Status.aspx">Task Statuses</a> | <a href="Tasks.aspx">Tasks</a></p>
    <table>
        <thead><tr><th>Project</th><th>Created By</th><th>Created</th><th>Status</th><th>Completed</th><th>Days Assigned</th><th>Hours to Complete</th></tr></thead>
        <tbody onclick="pickrow(event)">
            <asp:Label ID="Label1" runat="server"></asp:Label>
        </tbody>
    </table>
    <h3>New Project</h3>
    <form method="post" action="addproject.aspx">
        <input type="text" name="projectname" placeholder="Project Name" required="required" />
        <input type="submit" value="Create Project" />
    </form>
    <h3>Selected Project</h3>
    <form id="editform" method="post" action="editproject.aspx">
        <input type="hidden" name="editid" />
        <input type="text" name="editprojectname" placeholder="Project Name" required="required" />
        <input type="submit" value="Rename" />
        <input type="button" value="Delete" onclick="deleteproject()" />
    </form>
</asp:Content>
