<%@ Page Title="Event" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="showeventdata.aspx.cs" Inherits="PELVOZA.calendar.showeventdata" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <style>
        .form__field input[type=text] { background-color: #333; }
    </style>
    <script>
        function deleteevent() {
            if (confirm('Delete this event?'))
                window.location.href = 'deleteevent.aspx?id=' + encodeURIComponent(document.getElementById('editid').value);
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Event</h2>
    <asp:Label ID="Label1" runat="server"></asp:Label>
    <h3>Edit Event</h3>
    <form method="post" action="editevent.aspx">
        <asp:Label ID="Label2" runat="server"></asp:Label>
    </form>
    <button type="button" onclick="deleteevent()">Delete Event</button>
    <a href="Calendar.aspx">Back to Calendar</a>
</asp:Content>
