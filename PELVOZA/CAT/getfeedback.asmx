<%@ WebService Language="C#" CodeBehind="getfeedback.asmx.cs" Class="PELVOZA.CAT.getfeedback" %>
