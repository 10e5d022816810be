<%@ Page Title="Project Progress" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="Project_Progress.aspx.cs" Inherits="PELVOZA.smartsheet.Project_Progress" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        // The clicked task row; cells 13, 14 and 15 hold its phase id, task id and row id.
        var selected = null;
        var pid = new URLSearchParams(window.location.search).get('id');
        function selectrow(e) {
            var tr = e.target.closest('tr');
            if (!tr) return;
            if (selected) selected.className = '';
            selected = tr;
            tr.className = 'selected';
        }
        function cell(i) { return selected.cells[i].textContent; }
        function picked() {
            if (!selected) alert('Please select a row');
            return selected != null;
        }
        function show(id) { document.getElementById(id).style.display = 'block'; }
        function field(id, value) { document.getElementById(id).value = value; }
        // Fills a select from 'id~name|...' (tasks) or 'id~name~1|...' (members, 1 = chosen).
        function loadoptions(url, select, chosen) {
            var xhr = new XMLHttpRequest();
            xhr.open('GET', url);
            xhr.onload = function () {
                select.innerHTML = select.multiple ? '' : "<option value=''>Select Task</option>";
                xhr.responseText.split('|').forEach(function (item) {
                    var f = item.split('~');
                    if (f.length < 2) return;
                    var o = new Option(f[1], f[0]);
                    o.selected = f.length > 2 ? f[2] == '1' : f[0] == chosen;
                    select.add(o);
                });
            };
            xhr.send();
        }
        function loadtasks(phase, taskselect, chosen) {
            loadoptions('gettasks.aspx?phaseid=' + encodeURIComponent(phase), document.getElementById(taskselect), chosen);
        }
        function assignto() {
            field('projectid', pid);
            show('assigndiv');
        }
        function attach() {
            if (!picked()) return;
            field('attachprojectid', pid);
            field('attacheditid', cell(15));
            show('attachdiv');
        }
        function editdata() {
            if (!picked()) return;
            field('editprojectid', pid);
            field('editid', cell(15));
            field('editphase', cell(13));
            loadtasks(cell(13), 'edittask', cell(14));
            field('edittypetask', cell(4));
            field('editreworkinstance', cell(5));
            field('editcomments', cell(12));
            loadoptions('loadmembers.aspx?selid=' + encodeURIComponent(cell(15)), document.getElementById('editmembers'));
            show('editdiv');
        }
        function deletedata() {
            if (picked() && confirm('Are you sure that you want to delete this row?'))
                window.location.href = '../admin/deleteprojectprogress.aspx?id=' + encodeURIComponent(cell(15)) + '&projectid=' + encodeURIComponent(pid);
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="Label2" runat="server"></asp:Label></h2>
    <asp:Label ID="ButtonLabel" runat="server"></asp:Label>
    <table id="example">
        <thead><tr><th>Attachments</th><th>Phase</th><th>Task Name</th><th>Assigned To</th><th>Type of Task</th><th>Rework Instance</th><th>Date Assigned</th><th>Date Started</th><th>Date Completed</th><th>Status</th><th>Days Assigned</th><th>Hours to Complete Task</th><th>Comments</th><th style="display: none">Phase ID</th><th style="display: none">Task ID</th><th style="display: none">ID</th></tr></thead>
        <tbody onclick="selectrow(event)">
            <asp:Label ID="Label1" runat="server"></asp:Label>
        </tbody>
    </table>
    <div id="assigndiv" style="display: none;">
        <h3>Assign To</h3>
        <form method="post" action="assignto.aspx">
            <input type="hidden" id="projectid" name="projectid" />
            Assign To<br />
            <select name="members" multiple="multiple" required="required">
                <asp:Label ID="Label3" runat="server"></asp:Label>
            </select><br />
            <select name="phase" required="required" onchange="loadtasks(this.value, 'task')">
                <asp:Label ID="Label4" runat="server"></asp:Label>
            </select>
            <select id="task" name="task" required="required"><option value="">Select Task</option></select><br />
            <input type="text" name="typetask" placeholder="Type of Task" /><br />
            <input type="text" name="reworkinstance" placeholder="Rework Instance" /><br />
            <input type="submit" value="Assign" />
        </form>
    </div>
    <div id="editdiv" style="display: none;">
        <h3>Edit Row</h3>
        <form method="post" action="editprojectrow.aspx">
            <input type="hidden" id="editprojectid" name="editprojectid" />
            <input type="hidden" id="editid" name="editid" />
            Assigned To<br />
            <select id="editmembers" name="editmembers" multiple="multiple" required="required"></select><br />
            <select id="editphase" name="editphase" required="required" onchange="loadtasks(this.value, 'edittask')">
                <asp:Label ID="Label5" runat="server"></asp:Label>
            </select>
            <select id="edittask" name="edittask" required="required"><option value="">Select Task</option></select><br />
            <input type="text" id="edittypetask" name="edittypetask" placeholder="Type of Task" /><br />
            <input type="text" id="editreworkinstance" name="editreworkinstance" placeholder="Rework Instance" /><br />
            <textarea id="editcomments" name="comments" placeholder="Comments"></textarea><br />
            <input type="submit" value="Save Row" />
        </form>
    </div>
    <div id="attachdiv" style="display: none;">
        <h3>Attach Files</h3>
        <form method="post" action="attachfiles.aspx?id=project" enctype="multipart/form-data">
            <input type="hidden" id="attachprojectid" name="attachprojectid" />
            <input type="hidden" id="attacheditid" name="attacheditid" />
            <input type="file" name="files" multiple="multiple" required="required" />
            <input type="submit" value="Attach Files" />
        </form>
    </div>
</asp:Content>
