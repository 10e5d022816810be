<%@ WebService Language="C#" CodeBehind="getbuilds.asmx.cs" Class="PELVOZA.SOITable.getbuilds" %>
