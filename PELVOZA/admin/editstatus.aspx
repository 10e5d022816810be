<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="~/admin/smartsheet/editstatus.aspx.cs" Inherits="PELVOZA.admin.smartsheet.editstatus" %>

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
