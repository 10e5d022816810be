<%@ WebService Language="C#" CodeBehind="getlessons.asmx.cs" Class="PELVOZA.CAT.getlessons" %>
