<%@ Page Title="Edit Members" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="EditMembers.aspx.cs" Inherits="PELVOZA.admin.EditMembers" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        function pickrow(e) {
            var tr = e.target.closest('tr'); if (!tr) return;
            for (var r of tr.parentNode.rows) r.className = '';
            tr.className = 'selected';
            var f = document.getElementById('editform'), c = tr.cells;
            f.lastname.value = c[0].textContent; f.firstname.value = c[1].textContent;
            f.username.value = c[2].textContent; f.email.value = c[3].textContent; f.editid.value = c[4].textContent;
        }
        function go(page) {
            var id = document.getElementById('editform').editid.value;
            if (id) window.location.href = page + '?selid=' + id; else alert('Select a member');
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Edit Members</h2>
    <table>
        <thead><tr><th>Last Name</th><th>First Name</th><th>Username</th><th>E-mail</th></tr></thead>
        <tbody onclick="pickrow(event)">
            <asp:Label ID="Label1" runat="server"></asp:Label>
        </tbody>
    </table>
    <h3>Selected Member</h3>
    <form id="editform" method="post" action="editmemberrow.aspx">
        <input type="hidden" name="editid" />
        First Name <input type="text" name="firstname" required="required" />
        Last Name <input type="text" name="lastname" required="required" />
        Username <input type="text" name="username" required="required" />
        E-mail <input type="email" name="email" required="required" />
        <input type="submit" value="Save" />
        <input type="button" value="Delete" onclick="if (confirm('Delete this member?')) go('deletememberrow.aspx')" />
        <input type="button" value="Reset Password" onclick="go('resetpassword.aspx')" />
        <input type="button" value="Impersonate" onclick="go('impersonate.aspx')" />
    </form>
</asp:Content>
