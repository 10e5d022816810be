<%@ WebService Language="C#" CodeBehind="gettemplate.asmx.cs" Class="PELVOZA.SOITable.gettemplate" %>
