<%@ Page Title="Smartsheet" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="Smartsheet.aspx.cs" Inherits="PELVOZA.smartsheet.Smartsheet" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        // The clicked row of the resources table; its last cell holds the resource id.
        var selected = null;
        function selectrow(e) {
            var tr = e.target.closest('tr');
            if (!tr) return;
            if (selected) selected.className = '';
            selected = tr;
            tr.className = 'selected';
        }
        function cell(i) { return selected.cells[i].textContent; }
        function show(id) { document.getElementById(id).style.display = 'block'; }
        function addresource() { show('adddiv'); }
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
            if (!selected) { alert('Please select a resource'); return; }
            var id = cell(7), d = cell(2).split('/');
            document.getElementById('editid').value = id;
            document.getElementById('editresourcetitle').value = cell(1);
            document.getElementById('editCAODate').value = d.length == 3 ? d[2] + '-' + d[0] + '-' + d[1] : '';
            document.getElementById('editcomments').value = cell(4);
            loadoptions('loadmembers2.aspx?selid=' + encodeURIComponent(id), document.getElementById('editmembers'));
            show('editdiv');
        }
        function deletedata() {
            if (!selected) { alert('Please select a resource'); return; }
            if (confirm('Are you sure that you want to delete this resource?'))
                window.location.href = 'deleteresource.aspx?id=' + encodeURIComponent(cell(7));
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
        <h2>Resources</h2>
        <button type="button" onclick="addresource()">Add Resource</button>
        <button type="button" onclick="editdata()">Edit Resource</button>
        <button type="button" onclick="deletedata()">Delete Resource</button>
        <br /><br />
        <table id="example">
            <thead><tr><th>Attachments</th><th>Title</th><th>CAO Date</th><th>Author/POC</th><th>Comments</th><th>Modified By</th><th>Modified Date</th><th style="display: none">ID</th></tr></thead>
            <tbody onclick="selectrow(event)">
                <asp:Label ID="Label1" runat="server"></asp:Label>
            </tbody>
        </table>
        <div id="adddiv" style="display: none;">
            <h3>Add Resource</h3>
            <form method="post" action="addresource.aspx" enctype="multipart/form-data">
                Author/POC<br />
                <select name="members" multiple="multiple" required="required">
                    <asp:Label ID="Label2" runat="server"></asp:Label>
                </select><br />
                <input type="text" name="resourcetitle" placeholder="Title" required="required" /><br />
                CAO Date <input type="date" name="CAODate" required="required" /><br />
                <textarea name="comments" placeholder="Comments"></textarea><br />
                <input type="file" name="files" multiple="multiple" /><br />
                <input type="submit" value="Add Resource" />
            </form>
        </div>
        <div id="editdiv" style="display: none;">
            <h3>Edit Resource</h3>
            <form method="post" action="editresource.aspx" enctype="multipart/form-data">
                <input type="hidden" id="editid" name="editid" />
                Author/POC<br />
                <select id="editmembers" name="editmembers" multiple="multiple" required="required"></select><br />
                <input type="text" id="editresourcetitle" name="editresourcetitle" placeholder="Title" required="required" /><br />
                CAO Date <input type="date" id="editCAODate" name="editCAODate" required="required" /><br />
                <textarea id="editcomments" name="editcomments" placeholder="Comments"></textarea><br />
                Add files <input type="file" name="editfiles" multiple="multiple" /><br />
                <input type="submit" value="Save Resource" />
            </form>
        </div>
    </div>
</asp:Content>
