<%@ Page Title="SOI MIs" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="viewMI.aspx.cs" Inherits="PELVOZA.CAT.viewMI" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script src="cat.js"></script>
    <script>
        function pickcts(v) { location.href = 'viewMI.aspx?id=' + encodeURIComponent(qs('id')) + '&CTSID=' + v; }
        // The MIIDs (first column) of the selected rows.
        function send(page) {
            var ids = selectedrows('mis').map(function (r) { return r.cells[0].textContent; });
            if (ids.length === 0) { alert('Select one or more rows first'); return; }
            location.href = page + '?id=' + ids.join(',') + '&SOIID=' + encodeURIComponent(qs('id')) + '&CTSID=' + encodeURIComponent(qs('CTSID'));
        }
        document.addEventListener('DOMContentLoaded', function () {
            choose('ctspicker', qs('CTSID'));
            document.getElementById('soilink').href = 'SOI.aspx?id=' + encodeURIComponent(qs('id'));
            document.getElementById('mipart').style.display = (qs('CTSID') || '0') === '0' ? 'none' : '';
        });
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="Label3" runat="server"></asp:Label>
    <a id="soilink" href="SOI.aspx">Back to the SOI</a><br />
    <select id="ctspicker" onchange="pickcts(this.value)"><asp:Label ID="Label2" runat="server"></asp:Label></select><br /><br />
    <div id="mipart">
        <button type="button" onclick="send('addMItoSOI.aspx')">Add Selected Rows to SOI</button>
        <button type="button" onclick="send('removeMIfromSOI.aspx')">Remove Selected Rows</button>
        <table id="mis" class="rows" data-multi="data-multi">
            <thead><tr><th>MI</th><th>Description</th><th>In SOI</th><th>SOI MI</th></tr></thead>
            <tbody><asp:Label ID="Label1" runat="server"></asp:Label></tbody>
        </table>
    </div>
</asp:Content>
