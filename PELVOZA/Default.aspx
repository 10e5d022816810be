<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="PELVOZA.Default" %>

<!DOCTYPE html>

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>SYNOLOR Sign In</title>
    <link rel="icon" href="images/favicon.ico" />
    <link rel="stylesheet" href="styles/loginstyle.css" />
</head>
<body>
    <div class="login">
        <h2>Sign In</h2>
        <form method="post" action="validatelogin.aspx">
            <input type="text" name="username" placeholder="Username" required="required" />
            <input type="password" name="password" placeholder="Password" required="required" />
            <input type="submit" value="Sign In" />
        </form>
        <a href="Register.aspx">Sign Up</a> | <a href="forgotpassword.aspx">Forgot username or password?</a>
    </div>
</body>
</html>
