<%@ Page Title="Announcements" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="~/admin/announcements/announcements.aspx.cs" Inherits="PELVOZA.admin.announcements.announcements" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        function isodate(d) { var p = d.split('/'); return p[2] + '-' + p[0] + '-' + p[1]; }
        function pickrow(e) {
            var tr = e.target.closest('tr'); if (!tr) return;
            for (var r of tr.parentNode.rows) r.className = '';
            tr.className = 'selected';
            var f = document.getElementById('editform'), c = tr.cells;
            f.editannouncement.value = c[0].innerHTML; f.editstartdatetime.value = isodate(c[1].textContent);
            f.editenddatetime.value = isodate(c[2].textContent); f.editid.value = c[3].textContent;
        }
        function deleterow() {
            var id = document.getElementById('editform').editid.value;
            if (!id) alert('Select an announcement');
            else if (confirm('Delete this announcement?')) window.location.href = 'deleteannouncement.aspx?selid=' + id;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Announcements</h2>
    <table>
        <thead><tr><th>Announcement</th><th>Start Date</th><th>End Date</th></tr></thead>
        <tbody onclick="pickrow(event)">
            <asp:Label ID="Label1" runat="server"></asp:Label>
        </tbody>
    </table>
    <h3>New Announcement</h3>
    <form method="post" action="newannouncement.aspx">
        <textarea name="announcement" rows="3" cols="60" placeholder="Announcement" required="required"></textarea><br />
        Start <input type="date" name="startdatetime" required="required" />
        End <input type="date" name="enddatetime" required="required" />
        <input type="submit" value="Add" />
    </form>
    <h3>Selected Announcement</h3>
    <form id="editform" method="post" action="editannouncement.aspx">
        <input type="hidden" name="editid" />
        <textarea name="editannouncement" rows="3" cols="60" required="required"></textarea><br />
        Start <input type="date" name="editstartdatetime" required="required" />
        End <input type="date" name="editenddatetime" required="required" />
        <input type="submit" value="Save" />
        <input type="button" value="Delete" onclick="deleterow()" />
    </form>
</asp:Content>
