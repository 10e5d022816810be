<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="forgotpassword.aspx.cs" Inherits="PELVOZA.ForgotPassword" %>

<!DOCTYPE html>

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>SYNOLOR Password Recovery</title>
    <link rel="icon" href="images/favicon.ico" />
    <link rel="stylesheet" href="styles/loginstyle.css" />
</head>
<body>
    <div class="login">
        <h2>Username/Password Recovery</h2>
        <form method="post" action="sendforgotpassword.aspx">
            <input type="email" name="email" placeholder="E-mail" required="required" />
            <input type="submit" value="Send" />
        </form>
        <a href="Default.aspx">Sign In</a>
    </div>
</body>
</html>
