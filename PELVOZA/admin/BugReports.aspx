<%@ Page Title="Bug Reports" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="BugReports.aspx.cs" Inherits="PELVOZA.admin.BugReports" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        function pickrow(e) {
            var tr = e.target.closest('tr'); if (!tr) return;
            for (var r of tr.parentNode.rows) r.className = '';
            tr.className = 'selected';
            var f = document.getElementById('completeform');
            f.editid.value = tr.cells[0].textContent; f.response.value = tr.cells[7].textContent;
            document.getElementById('selected').textContent = tr.cells[0].textContent + ': ' + tr.cells[3].textContent;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Bug Reports</h2>
    <table>
        <thead><tr><th>ID</th><th>Sent</th><th>User</th><th>Subject</th><th>Description</th><th>Screenshot</th><th>Status</th><th>Response</th><th>Completed</th></tr></thead>
        <tbody onclick="pickrow(event)">
            <asp:Label ID="Label1" runat="server"></asp:Label>
        </tbody>
    </table>
    <h3>Complete Report <span id="selected"></span></h3>
    <form id="completeform" method="post" action="completebugreport.aspx">
        <input type="hidden" name="editid" />
        <textarea name="response" rows="4" cols="60" placeholder="Response" required="required"></textarea><br />
        <input type="submit" value="Complete" />
    </form>
</asp:Content>
