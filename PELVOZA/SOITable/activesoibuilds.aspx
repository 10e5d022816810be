<%@ Page Title="Active SOI Builds" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="activesoibuilds.aspx.cs" Inherits="PELVOZA.SOITable.activesoibuilds" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script src="builds.js"></script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Active SOI Builds</h2>
    <p>
        <button type="button" onclick="gobuild('editsoitable.aspx?buildid=')">Edit</button>
        <button type="button" onclick="gobuild('build_reports.aspx?reportid=0&buildid=')">Reports</button>
        <button type="button" onclick="postbuild('archivesoi.aspx?buildid=', '<%: Session["FormToken"] %>')">Archive</button>
        <button type="button" onclick="gobuild('savebuildastemplate.aspx?buildid=', 'Replace the SOI template with this build?')">Save as Template</button>
    </p>
    <table>
        <thead><tr><th>Build</th><th>SOI</th><th>Created By</th><th>Created</th></tr></thead>
        <tbody id="builds" onclick="selectbuild(event)">
            <asp:Label ID="Label1" runat="server"></asp:Label>
        </tbody>
    </table>
</asp:Content>
