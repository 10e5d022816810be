<%@ Page Title="Profile" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="Profile.aspx.cs" Inherits="PELVOZA.profile.Profile" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        // Draws the chosen image into the canvas and keeps it as a PNG data URL for Save.
        function loadphoto(input) {
            if (!input.files || !input.files[0]) return;
            var reader = new FileReader();
            reader.onload = function (e) {
                var img = new Image();
                img.onload = function () {
                    var canvas = document.getElementById('testCanvas');
                    var ctx = canvas.getContext('2d');
                    ctx.clearRect(0, 0, canvas.width, canvas.height);
                    ctx.drawImage(img, 0, 0, canvas.width, canvas.height);
                    var data = canvas.toDataURL("image/png");
                    document.getElementById('<%= hfImageData.ClientID %>').value = data;
                    document.getElementById('profilephotoid').src = data;
                };
                img.src = e.target.result;
            };
            reader.readAsDataURL(input.files[0]);
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Profile</h2>
    <asp:Label ID="Label1" runat="server"></asp:Label>
    <form id="photoform" runat="server">
        <input type="file" id="photofile" accept="image/*" onchange="loadphoto(this)" />
        <asp:HiddenField ID="hfImageData" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="Save Photo" OnClick="Save" />
    </form>
    <asp:Label ID="Label2" runat="server"></asp:Label>
    <h3>Update Profile</h3>
    <form method="post" action="updateprofiledata.aspx">
        <asp:Label ID="Label3" runat="server"></asp:Label>
    </form>
    <h3>Change Password</h3>
    <form method="post" action="changepassword.aspx">
        <input type="password" name="current_password" placeholder="Current Password" required="required" />
        <input type="password" name="password" placeholder="New Password" required="required" />
        <input type="submit" value="Change Password" />
    </form>
</asp:Content>
