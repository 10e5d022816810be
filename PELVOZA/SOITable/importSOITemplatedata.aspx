<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="importSOITemplatedata.aspx.cs" Inherits="PELVOZA.SOITable.importSOITemplatedata" %>

<!DOCTYPE html>

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <div>
        </div>
    </form>
</body>
</html>
