<%@ Page Title="Archived SOI Builds" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="archivedsoibuilds.aspx.cs" Inherits="PELVOZA.SOITable.archivedsoibuilds" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script src="builds.js"></script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Archived SOI Builds</h2>
    <p>
        <button type="button" onclick="gobuild('build_reports.aspx?reportid=0&buildid=')">Reports</button>
        <button type="button" onclick="gobuild('unarchivesoi.aspx?buildid=')">Un-Archive</button>
    </p>
    <table>
        <thead><tr><th>Build</th><th>SOI</th><th>Created By</th><th>Created</th></tr></thead>
        <tbody id="builds" onclick="selectbuild(event)">
            <asp:Label ID="Label1" runat="server"></asp:Label>
        </tbody>
    </table>
</asp:Content>
