<%@ Page Title="CTS Manager" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="EditCTS.aspx.cs" Inherits="PELVOZA.CAT.EditCTS" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script src="cat.js"></script>
    <script>
        function isodate(d) { var m = /^(\d\d)\/(\d\d)\/(\d{4})$/.exec(d || ''); return m ? m[3] + '-' + m[1] + '-' + m[2] : ''; }
        function editdata() {
            var rows = selectedrows('cts');
            if (rows.length === 0) { alert('Select a row first'); return; }
            var c = rows[0].cells, f = document.getElementById('editcts');
            f.elements['editid'].value = c[3].textContent;
            f.elements['EditCTSID'].value = c[0].textContent;
            f.elements['EditDesc'].value = c[1].textContent;
            f.elements['EditRelDate'].value = isodate(c[2].textContent);
            f.style.display = 'block';
        }
        function deletedata() {
            var id = selectedcell('cts', 3);
            if (id !== null && confirm('Delete this CTS?')) location.href = 'deleteCTS.aspx?selid=' + id;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>CTS Manager</h2>
    <a href="CTS.aspx?id=0">Back to the CTS</a>
    <form method="post" action="addCTS.aspx">
        <input type="text" name="Desc" placeholder="CTS Name" required="required" />
        Release Date <input type="date" name="RelDate" />
        <input type="submit" value="Add CTS" />
    </form>
    <button type="button" onclick="editdata()">Edit Row</button>
    <button type="button" onclick="deletedata()">Delete Row</button>
    <form id="editcts" method="post" action="editCTSrow.aspx" style="display: none">
        <input type="hidden" name="editid" />
        <input type="number" name="EditCTSID" required="required" />
        <input type="text" name="EditDesc" required="required" />
        <input type="date" name="EditRelDate" />
        <input type="submit" value="Save CTS" />
    </form>
    <table id="cts" class="rows">
        <thead><tr><th>CTS</th><th>Name</th><th>Release Date</th></tr></thead>
        <tbody><asp:Label ID="Label1" runat="server"></asp:Label></tbody>
    </table>
</asp:Content>
