<%@ Page Title="Report a Bug" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="ReportBug.aspx.cs" Inherits="PELVOZA.reportbug.ReportBug" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Report a Bug</h2>
    <form method="post" enctype="multipart/form-data" action="addreport.aspx">
        <input type="text" name="subject" placeholder="Subject" required="required" /><br />
        <textarea name="body" rows="6" cols="60" placeholder="Describe the bug" required="required"></textarea><br />
        Screenshot: <input type="file" name="screenshot" accept="image/*" /><br />
        <input type="submit" value="Send Bug Report" />
    </form>
    <asp:Label ID="Label1" runat="server"></asp:Label>
</asp:Content>
