<%@ WebService Language="C#" CodeBehind="getpublications.asmx.cs" Class="PELVOZA.CAT.getpublications" %>
