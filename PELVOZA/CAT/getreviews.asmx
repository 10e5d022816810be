<%@ WebService Language="C#" CodeBehind="getreviews.asmx.cs" Class="PELVOZA.CAT.getreviews" %>
