<%@ Page Title="Objectives" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="EditObjectives.aspx.cs" Inherits="PELVOZA.CAT.EditObjectives" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script src="cat.js"></script>
    <script>
        function addOBJ() { document.getElementById('addobjective').requestSubmit(); }
        function editdata() {
            var rows = selectedrows('objectives');
            if (rows.length === 0) { alert('Select a row first'); return; }
            var c = rows[0].cells;
            document.getElementById('editid').value = c[4].textContent;
            document.getElementById('EditDesc').value = c[1].textContent;
            document.getElementById('EditRPL').value = c[3].textContent;
            document.getElementById('editobjective').style.display = 'block';
        }
        function deletedata() {
            var id = selectedcell('objectives', 4);
            if (id !== null && confirm('Delete this objective?'))
                location.href = 'deleteOBJ.aspx?selid=' + id + '&lessid=' + encodeURIComponent(qs('id'));
        }
        document.addEventListener('DOMContentLoaded', function () {
            document.querySelectorAll('.lessid').forEach(function (f) { f.value = qs('id'); });
            document.getElementById('lessonlink').href = 'Lesson.aspx?id=' + encodeURIComponent(qs('id')) + '&objid=0&questionid=0';
        });
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="Label2" runat="server"></asp:Label>
    <a id="lessonlink" href="Lesson.aspx">Back to the lesson</a><br />
    <asp:Label ID="Label5" runat="server"></asp:Label>
    <form id="addobjective" method="post" action="addOBJ.aspx">
        <input type="hidden" name="lessid" class="lessid" />
        <textarea name="Desc" placeholder="New objective" required="required"></textarea>
        <select name="RPL"><asp:Label ID="Label3" runat="server"></asp:Label></select>
    </form>
    <form id="editobjective" method="post" action="editOBJrow.aspx" style="display: none">
        <input type="hidden" name="editid" id="editid" />
        <input type="hidden" name="editlessid" class="lessid" />
        <textarea name="EditDesc" id="EditDesc" required="required"></textarea>
        <select name="EditRPL" id="EditRPL"><asp:Label ID="Label4" runat="server"></asp:Label></select>
        <input type="submit" value="Save Objective" />
    </form>
    <table id="objectives" class="rows">
        <thead><tr><th>ID</th><th>Objective</th><th>RPL</th></tr></thead>
        <tbody><asp:Label ID="Label1" runat="server"></asp:Label></tbody>
    </table>
</asp:Content>
