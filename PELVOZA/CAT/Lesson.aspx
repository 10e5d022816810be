<%@ Page Title="Lesson" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="Lesson.aspx.cs" Inherits="PELVOZA.CAT.Lesson" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <style>
        .form__field input[type=text], .form__field textarea, .form__field select { background-color: #555; }
    </style>
    <script src="cat.js"></script>
    <script>
        var lessid = qs('id') || '0', objid = qs('objid') || '0';
        function picklesson(v) { location.href = 'Lesson.aspx?id=' + v + '&objid=0&questionid=0'; }
        function pickobjective(v) { location.href = 'Lesson.aspx?id=' + lessid + '&objid=' + v + '&questionid=1&tabid=2'; }
        function deleteless() {
            if (confirm('Delete this lesson?')) location.href = 'delLesson.aspx?selid=' + encodeURIComponent(lessid);
        }
        // Read-only date fields: no picker.
        function datepickeroff() { }
        function datepickeroff2() { }
        function openICWL() {
            var s = document.getElementById('ICWL');
            alert('ICWL:\n' + Array.prototype.slice.call(s.options, 1).map(function (o) { return o.text; }).join('\n'));
        }
        // The MP select of role 1 calls this on change; no field depends on it.
        function togglereadonly() { }
        function addQuestion() { document.getElementById('addquestion').requestSubmit(); }
        function editdata() {
            var rows = selectedrows('questions');
            if (rows.length === 0) { alert('Select a row first'); return; }
            var c = rows[0].cells;
            document.getElementById('editrowid').value = c[3].textContent;
            document.getElementById('EditQNumber').value = c[1].textContent;
            document.getElementById('EditDesc').value = c[2].textContent;
            document.getElementById('editquestion').style.display = 'block';
        }
        function deldata() {
            var id = selectedcell('questions', 3);
            if (id !== null && confirm('Delete this question?'))
                location.href = 'deletequestion.aspx?selid=' + id + '&objid=' + objid + '&lessid=' + lessid;
        }
        function addPUB() { document.getElementById('addpub').requestSubmit(); }
        function deldata3() {
            var id = selectedcell('pubs', 4);
            if (id !== null) location.href = 'removepub.aspx?selid=' + id + '&objid=' + objid + '&lessid=' + lessid;
        }
        function addCAT() { document.getElementById('addcat').requestSubmit(); }
        function deldata4() {
            var id = selectedcell('cats', 1);
            if (id !== null) location.href = 'removecat.aspx?selid=' + id + '&objid=' + objid + '&lessid=' + lessid;
        }
        document.addEventListener('DOMContentLoaded', function () {
            choose('lessonpicker', lessid);
            choose('objectivepicker', objid);
            // Editable dates get the browser's date picker (it posts yyyy-MM-dd).
            ['REVDATE', 'FEADATE'].forEach(function (n) {
                var f = document.getElementById(n);
                if (!f || f.readOnly) return;
                var m = /^(\d\d)\/(\d\d)\/(\d{4})$/.exec(f.value);
                f.type = 'date';
                f.value = m ? m[3] + '-' + m[1] + '-' + m[2] : '';
            });
            document.querySelectorAll('.lessid').forEach(function (f) { f.value = lessid; });
            document.querySelectorAll('.objid').forEach(function (f) { f.value = objid; });
            var showlesson = lessid !== '0', showobjective = showlesson && objid !== '0';
            document.getElementById('lessonparts').style.display = showlesson ? '' : 'none';
            document.getElementById('questionpart').style.display = showobjective ? '' : 'none';
            document.getElementById('objectiveslink').href = 'EditObjectives.aspx?id=' + lessid;
            document.getElementById('milink').href = 'viewMItoObj.aspx?lessid=' + lessid + '&objid=' + objid + '&SOIID=0';
            var tab = document.getElementById('tab' + qs('tabid'));
            if (tab) tab.scrollIntoView();
        });
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <select id="lessonpicker" onchange="picklesson(this.value)"><asp:Label ID="Label1" runat="server"></asp:Label></select>
    <asp:Label ID="Label11" runat="server"></asp:Label>
    <asp:Label ID="Label12" runat="server"></asp:Label>
    <asp:Label ID="Label2" runat="server"></asp:Label>
    <div id="lessonparts">
        <div id="tab1">
            <form method="post" action="UpdateLesson.aspx?id=lesson">
                <asp:Label ID="Label10" runat="server"></asp:Label>
            </form>
        </div>
        <div id="tab2">
            <h3>Objectives</h3>
            <a id="objectiveslink" href="EditObjectives.aspx">Edit objectives</a><br />
            <select id="objectivepicker" onchange="pickobjective(this.value)"><asp:Label ID="Label3" runat="server"></asp:Label></select>
            <div id="questionpart">
                <a id="milink" href="viewMItoObj.aspx">MIs of this objective</a>
                <h3>Questions</h3>
                <asp:Label ID="Label15" runat="server"></asp:Label>
                <table id="questions" class="rows">
                    <thead><tr><th>ID</th><th>Number</th><th>Question</th></tr></thead>
                    <tbody><asp:Label ID="Label4" runat="server"></asp:Label></tbody>
                </table>
                <form id="addquestion" method="post" action="addQuestion.aspx">
                    <input type="hidden" name="objid" class="objid" />
                    <input type="hidden" name="qlessid" class="lessid" />
                    <input type="number" name="QNumber" placeholder="Number" />
                    <textarea name="Desc" placeholder="New question" required="required"></textarea>
                </form>
                <form id="editquestion" method="post" action="editQuestion.aspx" style="display: none">
                    <input type="hidden" name="editrowid" id="editrowid" />
                    <input type="hidden" name="editobjid" class="objid" />
                    <input type="hidden" name="editlessid" class="lessid" />
                    <input type="number" name="EditQNumber" id="EditQNumber" placeholder="Number" />
                    <textarea name="EditDesc" id="EditDesc" required="required"></textarea>
                    <input type="submit" value="Save Question" />
                </form>
            </div>
        </div>
        <div id="tab3">
            <h3>SOIs</h3>
            <table class="rows">
                <thead><tr><th>SOI</th><th>Title</th><th>Date</th></tr></thead>
                <tbody><asp:Label ID="Label5" runat="server"></asp:Label></tbody>
            </table>
        </div>
        <div id="tab4">
            <h3>Publications</h3>
            <asp:Label ID="Label16" runat="server"></asp:Label>
            <form id="addpub" method="post" action="addPublication.aspx">
                <select name="PUBID" required="required"><asp:Label ID="Label8" runat="server"></asp:Label></select>
                <input type="hidden" name="objid3" class="objid" />
                <input type="hidden" name="lessid3" class="lessid" />
            </form>
            <table id="pubs" class="rows">
                <thead><tr><th>Number</th><th>Name</th><th>Date</th><th>Rev</th></tr></thead>
                <tbody><asp:Label ID="Label6" runat="server"></asp:Label></tbody>
            </table>
        </div>
        <div id="tab5">
            <h3>Categories</h3>
            <asp:Label ID="Label17" runat="server"></asp:Label>
            <form id="addcat" method="post" action="addCategory.aspx">
                <select name="TOPIC" required="required"><asp:Label ID="Label9" runat="server"></asp:Label></select>
                <input type="hidden" name="objid4" class="objid" />
                <input type="hidden" name="lessid4" class="lessid" />
            </form>
            <table id="cats" class="rows">
                <thead><tr><th>Category</th></tr></thead>
                <tbody><asp:Label ID="Label7" runat="server"></asp:Label></tbody>
            </table>
        </div>
        <div id="tab6">
            <h3>Reviews</h3>
            <table>
                <thead><tr><th>Date</th><th>Instructor</th><th>Comments</th></tr></thead>
                <tbody><asp:Label ID="Label13" runat="server"></asp:Label></tbody>
            </table>
        </div>
        <div id="tab7">
            <h3>Feedback</h3>
            <table>
                <thead><tr><th>Date</th><th>Type</th><th>Comments</th></tr></thead>
                <tbody><asp:Label ID="Label14" runat="server"></asp:Label></tbody>
            </table>
        </div>
    </div>
</asp:Content>
