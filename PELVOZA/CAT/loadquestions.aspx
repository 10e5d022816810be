<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="loadquestions.cs" Inherits="PELVOZA.CAT.loadquestions" %>
