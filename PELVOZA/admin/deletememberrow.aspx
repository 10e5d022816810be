<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="~/admin/deletememberrow.aspx.cs" Inherits="PELVOZA.admin.deletememberrow" %>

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
