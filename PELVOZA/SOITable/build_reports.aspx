<%@ Page Title="SOI Build Reports" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="build_reports.aspx.cs" Inherits="PELVOZA.SOITable.SOIbuildreports" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        // The PDF page of each report, by reportid.
        var reportpages = ['', 'summaryreport', 'flowreport', 'acadreport', 'atdreport', 'flyreport', 'sptreport'];

        function queryvalue(name) {
            return new URLSearchParams(window.location.search).get(name) || '';
        }

        function showreport(reportid) {
            window.location.href = 'build_reports.aspx?buildid=' + encodeURIComponent(queryvalue('buildid')) + '&reportid=' + reportid;
        }

        // Called by the Adobe icon of each report.
        function exporttopdf() {
            var reportid = queryvalue('reportid');
            window.open(reportpages[reportid] + '.aspx?buildid=' + encodeURIComponent(queryvalue('buildid')) + '&reportid=' + reportid);
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1><asp:Label ID="Label1" runat="server"></asp:Label></h1>
    <p>
        <button type="button" onclick="showreport(1)">Summary</button>
        <button type="button" onclick="showreport(2)">Flow</button>
        <button type="button" onclick="showreport(3)">Academic</button>
        <button type="button" onclick="showreport(4)">ATD</button>
        <button type="button" onclick="showreport(5)">Fly</button>
        <button type="button" onclick="showreport(6)">Support</button>
    </p>
    <div>
        <asp:Label ID="Label2" runat="server"></asp:Label>
    </div>
</asp:Content>
