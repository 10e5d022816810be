<%@ Page Title="Permissions" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="Permissions.aspx.cs" Inherits="PELVOZA.admin.Permissions" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        var picked = {};
        function pickrow(e, list) {
            var tr = e.target.closest('tr'); if (!tr) return;
            for (var r of tr.parentNode.rows) r.className = '';
            tr.className = 'selected';
            picked[list] = tr.cells[1].textContent;
        }
        function revoke(list, page) {
            if (picked[list]) window.location.href = page + '?selid=' + picked[list]; else alert('Select a member');
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Permissions</h2>
    <h3>Site Administrators</h3>
    <table>
        <tbody onclick="pickrow(event, 1)">
            <asp:Label ID="Label1" runat="server"></asp:Label>
        </tbody>
    </table>
    <input type="button" value="Remove" onclick="revoke(1, 'removeadminrow.aspx')" />
    <form method="post" action="addadminrow.aspx">
        <select name="members" required="required"><asp:Label ID="Label2" runat="server"></asp:Label></select>
        <input type="submit" value="Add Administrator" />
    </form>
    <h3>CAT Administrators</h3>
    <table>
        <tbody onclick="pickrow(event, 2)">
            <asp:Label ID="Label3" runat="server"></asp:Label>
        </tbody>
    </table>
    <input type="button" value="Remove" onclick="revoke(2, 'removecatadminrow.aspx')" />
    <form method="post" action="addcatadminrow.aspx">
        <select name="members2" required="required"><asp:Label ID="Label4" runat="server"></asp:Label></select>
        <input type="submit" value="Add CAT Administrator" />
    </form>
    <h3>SOI Builds</h3>
    <table>
        <tbody onclick="pickrow(event, 3)">
            <asp:Label ID="Label5" runat="server"></asp:Label>
        </tbody>
    </table>
    <input type="button" value="Remove" onclick="revoke(3, 'removesoibuildrow.aspx')" />
    <form method="post" action="addsoibuildrow.aspx">
        <select name="members3" required="required"><asp:Label ID="Label6" runat="server"></asp:Label></select>
        <input type="submit" value="Add SOI Build Member" />
    </form>
</asp:Content>
