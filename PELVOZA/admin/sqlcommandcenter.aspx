<%@ Page Title="SQL Command Center" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="~/admin/sqlcommand/sqlcommandcenter.aspx.cs" Inherits="PELVOZA.admin.sqlcommand.sqlcommandcenter" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        function loadhistory() {
            fetch('gethistory.aspx').then(function (r) { return r.text(); }).then(function (t) {
                var list = document.getElementById('history');
                t.split('|').slice(0, -1).forEach(function (q) {
                    var li = document.createElement('li');
                    li.textContent = q;
                    li.onclick = function () { document.querySelector('textarea').value = q; };
                    list.appendChild(li);
                });
            });
        }
        window.addEventListener('load', loadhistory);
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>SQL Command Center</h2>
    <form id="form1" runat="server">
        <asp:TextBox ID="QueryTextArea" runat="server" TextMode="MultiLine" Rows="6" Columns="80"></asp:TextBox><br />
        <asp:Button ID="querybutton" runat="server" Text="Run Query" OnClick="querybutton_Click" />
    </form>
    <h3>Recent Queries</h3>
    <ul id="history"></ul>
    <asp:Label ID="Label1" runat="server"></asp:Label>
</asp:Content>
