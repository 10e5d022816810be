<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Register.aspx.cs" Inherits="PELVOZA.Register" %>

<!DOCTYPE html>

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>SYNOLOR Sign Up</title>
    <link rel="icon" href="images/favicon.ico" />
    <link rel="stylesheet" href="styles/loginstyle.css" />
</head>
<body>
    <div class="login">
        <h2>Sign Up</h2>
        <form method="post" action="getregisterdata.aspx">
            <input type="text" name="username" placeholder="Username" required="required" />
            <input type="text" name="firstname" placeholder="First Name" required="required" />
            <input type="text" name="lastname" placeholder="Last Name" required="required" />
            <input type="email" name="email" placeholder="E-mail" required="required" />
            <input type="password" name="password" placeholder="Password" required="required" />
            <input type="submit" value="Sign Up" />
        </form>
        <a href="Default.aspx">Sign In</a>
    </div>
</body>
</html>
