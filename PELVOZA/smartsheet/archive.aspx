<%@ Page Title="Completed Tasks" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="archive.aspx.cs" Inherits="PELVOZA.smartsheet.archive" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="TitleLabel" runat="server"></asp:Label>
    <table id="example">
        <thead><tr><th>Project Name</th><th>Attachments</th><th>Phase</th><th>Task Name</th><th>Assigned To</th><th>Date Assigned</th><th>Date Started</th><th>Date Completed</th><th>Days Assigned</th><th>Hours to Complete Task</th><th>Comments</th><th style="display: none">ID</th></tr></thead>
        <tbody>
            <asp:Label ID="Label1" runat="server"></asp:Label>
        </tbody>
    </table>
</asp:Content>
