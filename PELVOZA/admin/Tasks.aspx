<%@ Page Title="Tasks" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="~/admin/smartsheet/Tasks.aspx.cs" Inherits="PELVOZA.admin.smartsheet.Tasks" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        function pickrow(e) {
            var tr = e.target.closest('tr'); if (!tr) return;
            for (var r of tr.parentNode.rows) r.className = '';
            tr.className = 'selected';
            var f = document.getElementById('editform'), c = tr.cells;
            f.edittasknumber.value = c[0].textContent; f.edittaskname.value = c[1].textContent;
            f.edittaskgroup.value = c[3].textContent; f.editid.value = c[4].textContent;
        }
        function deleterow() {
            var id = document.getElementById('editform').editid.value;
            if (!id) alert('Select a task');
            else if (confirm('Delete this task?')) window.location.href = 'deletetask.aspx?selid=' + id;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Tasks</h2>
    <p><a href="Projects.aspx">Projects</a> | <a href="Phases.aspx">Phases</a> | <a href="Status.aspx">Task Statuses</a> | <a href="Tasks.aspx">Tasks</a></p>
    <table>
        <thead><tr><th>Number</th><th>Task</th><th>Phase</th></tr></thead>
        <tbody onclick="pickrow(event)">
            <asp:Label ID="Label1" runat="server"></asp:Label>
        </tbody>
    </table>
    <h3>New Task</h3>
    <form method="post" action="addtask.aspx">
        <input type="number" name="tasknumber" placeholder="Number" required="required" />
        <input type="text" name="taskname" placeholder="Task Name" required="required" />
        <select name="taskgroup" required="required"><asp:Label ID="Label2" runat="server"></asp:Label></select>
        <input type="submit" value="Add Task" />
    </form>
    <h3>Selected Task</h3>
    <form id="editform" method="post" action="edittask.aspx">
        <input type="hidden" name="editid" />
        <input type="number" name="edittasknumber" placeholder="Number" required="required" />
        <input type="text" name="edittaskname" placeholder="Task Name" required="required" />
        <select name="edittaskgroup" required="required"><asp:Label ID="Label3" runat="server"></asp:Label></select>
        <input type="submit" value="Save" />
        <input type="button" value="Delete" onclick="deleterow()" />
    </form>
</asp:Content>
