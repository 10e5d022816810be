<%@ WebService Language="C#" CodeBehind="getduppublications.asmx.cs" Class="PELVOZA.CAT.getduppublications" %>
