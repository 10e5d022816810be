<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="getobjid.aspx.cs" Inherits="PELVOZA.CAT.getobjid" %>
