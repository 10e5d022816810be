<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="getLessonData.aspx.cs" Inherits="PELVOZA.CAT.getLessonData" %>
