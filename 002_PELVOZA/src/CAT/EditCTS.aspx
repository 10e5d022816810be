<%@ Page Title="CTS Manager" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="EditCTS.aspx.cs" Inherits="PELVOZA.CAT.EditCTS" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="Label1" runat="server"></asp:Label>
</asp:Content>
