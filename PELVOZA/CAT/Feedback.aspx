<%@ Page Title="Feedback" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="Feedback.aspx.cs" Inherits="PELVOZA.CAT.Feedback" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <style>
        #rows tr.selected { background-color: #9cf; }
        .hidden { display: none; }
    </style>
    <script>
        // The table comes from getfeedback.asmx; a click selects a row (its feedback in items).
        // One form adds and edits: newfeedback() points it at AddFeedback.aspx, editdata() at editFeedback.aspx.
        var items = [], selected = null;
        var fields = ['lessid', 'comments', 'duration_rxn', 'duration_sugg', 'content_rxn', 'flow_rxn',
            'functlty_rxn', 'inc_know_rxn', 'sense_rxn', 'objectvs_rxn', 'accuracy_rxn', 'engaging_rxn', 'needs_mm_rxn', 'needs_ui_rxn',
            'issues_rxn', 'sg_used_rxn', 'sg_value_rxn', 'ci_style_rxn', 'ppt_value_rxn', 'ppt_fit_rxn', 'ppt_amt_rxn', 'format_rxn', 'need_aids_rxn'];
        function isodate(d) { // MM/dd/yyyy to yyyy-MM-dd for the date input
            var p = d.split('/');
            return p.length == 3 ? p[2] + '-' + p[0] + '-' + p[1] : '';
        }
        function loadfeedback() {
            var xhr = new XMLHttpRequest();
            xhr.open('GET', 'getfeedback.asmx/GetFeedback');
            xhr.onload = function () {
                items = JSON.parse(xhr.responseText);
                var body = document.getElementById('rows');
                items.forEach(function (f, i) {
                    var tr = document.createElement('tr');
                    tr.dataset.index = i;
                    [f.lessname, f.feedback_date, f.feedbacktype, f.comments].forEach(function (v) {
                        var td = document.createElement('td');
                        td.textContent = v;
                        tr.appendChild(td);
                    });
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
        document.addEventListener('DOMContentLoaded', loadfeedback);
        function newfeedback() {
            var form = document.getElementById('fbform');
            form.reset();
            form.action = 'AddFeedback.aspx';
            document.getElementById('formtitle').textContent = 'New Feedback';
            form.className = '';
        }
        function editdata() {
            if (!selected) { alert('Select a row first'); return; }
            var f = items[selected.dataset.index], form = document.getElementById('fbform');
            form.reset();
            fields.forEach(function (n) { form[n].value = f[n]; });
            form.feedback_type.value = f.feedbacktypeid;
            form.feedback_date.value = isodate(f.feedback_date);
            form.fbid.value = f.Id;
            form.action = 'editFeedback.aspx';
            document.getElementById('formtitle').textContent = 'Edit Feedback';
            form.className = '';
        }
        function deletedata() {
            if (!selected) { alert('Select a row first'); return; }
            if (confirm('Delete this feedback?'))
                window.location.href = 'deletefeedback.aspx?selid=' + items[selected.dataset.index].Id;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Feedback</h2>
    <asp:Label ID="buttonsHtml" runat="server"></asp:Label>
    <form id="fbform" class="hidden" method="post" action="AddFeedback.aspx">
        <h3 id="formtitle">New Feedback</h3>
        <input type="hidden" name="fbid" />
        Lesson <select name="lessid" required="required"><asp:Label ID="lessidOpts" runat="server"></asp:Label></select><br />
        Date <input type="date" name="feedback_date" /><br />
        Feedback Type <select name="feedback_type" required="required"><asp:Label ID="fbtypeOpts" runat="server"></asp:Label></select><br />
        <table>
            <tr><td>Duration</td><td><select name="duration_rxn"><asp:Label ID="durationRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Suggested duration</td><td><input type="text" name="duration_sugg" /></td></tr>
            <tr><td>Content</td><td><select name="content_rxn"><asp:Label ID="contentRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Flow</td><td><select name="flow_rxn"><asp:Label ID="flowRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Functionality</td><td><select name="functlty_rxn"><asp:Label ID="functltyRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Increased knowledge</td><td><select name="inc_know_rxn"><asp:Label ID="incKnowRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Makes sense</td><td><select name="sense_rxn"><asp:Label ID="senseRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Objectives</td><td><select name="objectvs_rxn"><asp:Label ID="objvsRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Accuracy</td><td><select name="accuracy_rxn"><asp:Label ID="accurRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Engaging</td><td><select name="engaging_rxn"><asp:Label ID="engageRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Needs multimedia</td><td><select name="needs_mm_rxn"><asp:Label ID="needsMMRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Needs user interface</td><td><select name="needs_ui_rxn"><asp:Label ID="needsUIRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Issues</td><td><select name="issues_rxn"><asp:Label ID="issuesRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Study guide used</td><td><select name="sg_used_rxn"><asp:Label ID="sgUsedRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Study guide value</td><td><select name="sg_value_rxn"><asp:Label ID="sgValueRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Instructor style</td><td><select name="ci_style_rxn"><asp:Label ID="ciStyleRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Slides value</td><td><select name="ppt_value_rxn"><asp:Label ID="pptValueRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Slides fit</td><td><select name="ppt_fit_rxn"><asp:Label ID="pptFitRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Slides amount</td><td><select name="ppt_amt_rxn"><asp:Label ID="pptAmtRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Format</td><td><select name="format_rxn"><asp:Label ID="formatRxnOpts" runat="server"></asp:Label></select></td></tr>
            <tr><td>Needs aids</td><td><select name="need_aids_rxn"><asp:Label ID="needAidsRxnOpts" runat="server"></asp:Label></select></td></tr>
        </table>
        <textarea name="comments" rows="4" cols="60" placeholder="Comments"></textarea><br />
        <input type="submit" value="Save" />
    </form>
    <table>
        <thead><tr><th>Lesson</th><th>Date</th><th>Type</th><th>Comments</th></tr></thead>
        <tbody id="rows"></tbody>
    </table>
</asp:Content>
