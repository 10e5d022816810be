<%@ Page Title="Members" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="Members.aspx.cs" Inherits="PELVOZA.members.Members" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Members</h2>
    <table>
        <tbody>
            <asp:Label ID="Label1" runat="server"></asp:Label>
        </tbody>
    </table>
</asp:Content>
