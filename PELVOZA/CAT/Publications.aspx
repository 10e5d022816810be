<%@ Page Title="Publications" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="Publications.cs" Inherits="PELVOZA.CAT.Publications" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <style>
        #rows tr.selected { background-color: #9cf; }
        .hidden { display: none; }
    </style>
    <script>
        // The table comes from getpublications.asmx; a click selects a row (its publication in pubs).
        var pubs = [], selected = null;
        function isodate(d) { // MM/dd/yyyy to yyyy-MM-dd for the date input
            var p = d.split('/');
            return p.length == 3 ? p[2] + '-' + p[0] + '-' + p[1] : '';
        }
        function loadpubs() {
            var xhr = new XMLHttpRequest();
            xhr.open('GET', 'getpublications.asmx/GetPublications');
            xhr.onload = function () {
                pubs = JSON.parse(xhr.responseText);
                var body = document.getElementById('rows');
                pubs.forEach(function (p, i) {
                    var tr = document.createElement('tr');
                    tr.dataset.index = i;
                    [p.PUBNUMBER, p.PUBNAME, p.PUBDATE, p.REV].forEach(function (v) {
                        var td = document.createElement('td');
                        td.textContent = v;
                        tr.appendChild(td);
                    });
                    var td = document.createElement('td');
                    td.innerHTML = p.LESSONS;
                    tr.appendChild(td);
                    body.appendChild(tr);
                });
            };
            xhr.send();
            document.getElementById('rows').addEventListener('click', function (e) {
                var tr = e.target.closest('tr');
                if (!tr) return;
                if (selected) selected.className = '';
                selected = tr;
                tr.className = 'selected';
            });
        }
        document.addEventListener('DOMContentLoaded', loadpubs);
        function show(id) {
            ['addform', 'editform'].forEach(function (f) { document.getElementById(f).className = f == id ? '' : 'hidden'; });
        }
        function addPUB() { show('addform'); }
        function editdata() {
            if (!selected) { alert('Select a row first'); return; }
            var p = pubs[selected.dataset.index];
            document.getElementById('editid').value = p.Id;
            document.getElementById('EditPUBNUMBER').value = p.PUBNUMBER;
            document.getElementById('EditPUBNAME').value = p.PUBNAME;
            document.getElementById('EditPUBDATE').value = isodate(p.PUBDATE);
            document.getElementById('EditPUBREV').value = p.PUBREV;
            show('editform');
        }
        function deletedata() {
            if (!selected) { alert('Select a row first'); return; }
            if (confirm('Delete this publication?'))
                window.location.href = 'deletePUB.aspx?selid=' + pubs[selected.dataset.index].Id;
        }
        function checkdups() { window.location.href = 'pubduplicates.aspx'; }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Publications</h2>
    <asp:Label ID="Label4" runat="server"></asp:Label>
    <form id="addform" class="hidden" method="post" action="addPUB.aspx">
        <h3>Add Publication</h3>
        <div class="form__field"><input type="text" name="PUBNUMBER" placeholder="Publication Number" required="required" /></div>
        <div class="form__field"><input type="text" name="PUBNAME" placeholder="Publication Name" required="required" /></div>
        <div class="form__field">Date <input type="date" name="PUBDATE" /></div>
        <div class="form__field">Rev <select name="PUBREV"><asp:Label ID="Label2" runat="server"></asp:Label></select></div>
        <div class="form__field"><input type="submit" value="Add" /></div>
    </form>
    <form id="editform" class="hidden" method="post" action="editPUBrow.aspx">
        <h3>Edit Publication</h3>
        <input type="hidden" id="editid" name="editid" />
        <div class="form__field"><input type="text" id="EditPUBNUMBER" name="EditPUBNUMBER" placeholder="Publication Number" required="required" /></div>
        <div class="form__field"><input type="text" id="EditPUBNAME" name="EditPUBNAME" placeholder="Publication Name" required="required" /></div>
        <div class="form__field">Date <input type="date" id="EditPUBDATE" name="EditPUBDATE" /></div>
        <div class="form__field">Rev <select id="EditPUBREV" name="EditPUBREV"><asp:Label ID="Label3" runat="server"></asp:Label></select></div>
        <div class="form__field"><input type="submit" value="Update" /></div>
    </form>
    <table>
        <thead><tr><th>Number</th><th>Name</th><th>Date</th><th>Rev</th><th>Lessons</th></tr></thead>
        <tbody id="rows"></tbody>
    </table>
</asp:Content>
