<%@ Page Title="Home" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="Home.aspx.cs" Inherits="PELVOZA.home.Home" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Welcome <asp:Label ID="Label2" runat="server"></asp:Label></h2>
    <asp:Label ID="Label1" runat="server"></asp:Label>
</asp:Content>
