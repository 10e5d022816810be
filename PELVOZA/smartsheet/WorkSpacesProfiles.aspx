<%@ Page Title="Workspaces" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="WorkSpacesProfiles.aspx.cs" Inherits="PELVOZA.smartsheet.WorkSpacesProfiles" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        // The clicked row of the members (menu) or tasks table; its last cell holds the member or task row id.
        var selected = null;
        function selectrow(e) {
            var tr = e.target.closest('tbody tr');
            if (!tr) return;
            if (selected) selected.className = '';
            selected = tr;
            tr.className = 'selected';
        }
        function cell(i) { return selected.cells[i].textContent; }
        function rowid() { return cell(selected.cells.length - 1); }
        function picked() {
            if (!selected) alert('Please select a row');
            return selected != null;
        }
        function show(id) { document.getElementById(id).style.display = 'block'; }
        function adduser() { show('adddiv'); }
        function removeuser() {
            if (picked() && confirm('Remove ' + cell(0) + ' from the workspace?'))
                window.location.href = 'removemember.aspx?selid=' + encodeURIComponent(rowid());
        }
        function start() {
            if (!picked()) return;
            document.getElementById('editstartdateid').value = rowid();
            show('startdiv');
        }
        // Fills a multiple select from 'id~name~1|id~name~0|...' (1 = chosen).
        function loadoptions(url, select) {
            var xhr = new XMLHttpRequest();
            xhr.open('GET', url);
            xhr.onload = function () {
                select.innerHTML = '';
                xhr.responseText.split('|').forEach(function (item) {
                    var f = item.split('~');
                    if (f.length < 3) return;
                    var o = new Option(f[1], f[0]);
                    o.selected = f[2] == '1';
                    select.add(o);
                });
            };
            xhr.send();
        }
        function editdata() {
            if (!picked()) return;
            document.getElementById('editid').value = rowid();
            document.getElementById('editdaysassigned').value = cell(8);
            document.getElementById('edithourstocomplete').value = cell(9);
            document.getElementById('editcomments').value = cell(10);
            loadoptions('loadmembers.aspx?selid=' + encodeURIComponent(rowid()), document.getElementById('editmembers'));
            show('editdiv');
        }
        function complete() {
            if (picked() && confirm('Mark this task complete?'))
                window.location.href = 'completetask.aspx?id=' + encodeURIComponent(rowid());
        }
        function attach() {
            if (!picked()) return;
            document.getElementById('attacheditid').value = rowid();
            show('attachdiv');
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
        <div onclick="selectrow(event)">
            <asp:Label ID="ProfileLabel" runat="server"></asp:Label>
        </div>
        <div id="adddiv" style="display: none;">
            <h3>Add Member</h3>
            <form method="post" action="addmember.aspx">
                <select name="members" required="required">
                    <asp:Label ID="Label2" runat="server"></asp:Label>
                </select>
                <input type="submit" value="Add Member" />
            </form>
        </div>
        <div id="startdiv" style="display: none;">
            <h3>Start Task</h3>
            <form method="post" action="starttask.aspx">
                <input type="hidden" id="editstartdateid" name="editstartdateid" />
                Date Started <input type="date" name="editdatestarted" required="required" />
                <input type="submit" value="Start Task" />
            </form>
        </div>
        <div id="editdiv" style="display: none;">
            <h3>Edit Row</h3>
            <form method="post" action="editprogressrow.aspx">
                <input type="hidden" id="editid" name="editid" />
                Assigned To<br />
                <select id="editmembers" name="editmembers" multiple="multiple" required="required"></select><br />
                Days Assigned <input type="number" id="editdaysassigned" name="editdaysassigned" min="0" step="1" /><br />
                Hours to Complete Task <input type="number" id="edithourstocomplete" name="edithourstocomplete" min="0" step="any" /><br />
                <textarea id="editcomments" name="comments" placeholder="Comments"></textarea><br />
                <input type="submit" value="Save Row" />
            </form>
        </div>
        <div id="attachdiv" style="display: none;">
            <h3>Attach Files</h3>
            <form method="post" action="attachfiles.aspx?id=user" enctype="multipart/form-data">
                <input type="hidden" id="attacheditid" name="attacheditid" />
                <input type="file" name="files" multiple="multiple" required="required" />
                <input type="submit" value="Attach Files" />
            </form>
        </div>
    </div>
</asp:Content>
