<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="importdata.aspx.cs" Inherits="PELVOZA.importdata" %>

<!DOCTYPE html>

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:FileUpload ID="FileUpload1" runat="server" />
            <asp:Button runat="server" Text="Upload" OnClick="Upload" />
        </div>
    </form>
</body>
</html>
