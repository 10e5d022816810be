<%@ Page Title="Duplicate Publications" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="pubduplicates.cs" Inherits="PELVOZA.CAT.pubduplicates" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        // The publications whose number occurs more than once, from getduppublications.asmx.
        function loaddups() {
            var xhr = new XMLHttpRequest();
            xhr.open('GET', 'getduppublications.asmx/GetPublications');
            xhr.onload = function () {
                var body = document.getElementById('rows');
                JSON.parse(xhr.responseText).forEach(function (p) {
                    var tr = document.createElement('tr');
                    [p.PUBNUMBER, p.PUBNAME, p.PUBCOUNT].forEach(function (v) {
                        var td = document.createElement('td');
                        td.textContent = v;
                        tr.appendChild(td);
                    });
                    var td = document.createElement('td');
                    td.innerHTML = p.LESSONS;
                    tr.appendChild(td);
                    body.appendChild(tr);
                });
            };
            xhr.send();
        }
        document.addEventListener('DOMContentLoaded', loaddups);
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Duplicate Publications</h2>
    <a href="Publications.aspx">Back to Publications</a>
    <table>
        <thead><tr><th>Number</th><th>Name</th><th>Count</th><th>Lessons</th></tr></thead>
        <tbody id="rows"></tbody>
    </table>
</asp:Content>
