<%@ Page Title="Reviews" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="Reviews.aspx.cs" Inherits="PELVOZA.CAT.Reviews" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <style>
        #rows tr.selected { background-color: #9cf; }
        .hidden { display: none; }
    </style>
    <script>
        // The table comes from getreviews.asmx; a click selects a row (its review in reviews).
        var reviews = [], selected = null;
        function isodate(d) { // MM/dd/yyyy to yyyy-MM-dd for the date input
            var p = d.split('/');
            return p.length == 3 ? p[2] + '-' + p[0] + '-' + p[1] : '';
        }
        function loadreviews() {
            var xhr = new XMLHttpRequest();
            xhr.open('GET', 'getreviews.asmx/GetReviews');
            xhr.onload = function () {
                reviews = JSON.parse(xhr.responseText);
                var body = document.getElementById('rows');
                reviews.forEach(function (r, i) {
                    var tr = document.createElement('tr');
                    tr.dataset.index = i;
                    [r.lessname, r.review_date, r.instructorname, r.comments, r.last_change_date, r.last_author_name].forEach(function (v) {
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
        document.addEventListener('DOMContentLoaded', loadreviews);
        function show(id) {
            ['addform', 'editform'].forEach(function (f) { document.getElementById(f).className = f == id ? '' : 'hidden'; });
        }
        function newReview() { show('addform'); }
        function editData() {
            if (!selected) { alert('Select a row first'); return; }
            var r = reviews[selected.dataset.index];
            var f = document.getElementById('editform');
            f.rvwid.value = r.Id;
            f.lessid.value = r.lessid;
            f.review_date.value = isodate(r.review_date);
            f.instructorid.value = r.instructorid;
            if (f.instructorid.selectedIndex < 0) f.instructorid.value = ''; // no instructor chosen
            f.comments.value = r.comments;
            show('editform');
        }
        function deleteData() {
            if (!selected) { alert('Select a row first'); return; }
            if (confirm('Delete this review?'))
                window.location.href = 'deletereview.aspx?selid=' + reviews[selected.dataset.index].Id;
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Reviews</h2>
    <asp:Label ID="Label4" runat="server"></asp:Label>
    <form id="addform" class="hidden" method="post" action="addReview.aspx">
        <h3>New Review</h3>
        Lesson <select name="lessid" required="required"><asp:Label ID="Label1" runat="server"></asp:Label></select><br />
        Review Date <input type="date" name="review_date" /><br />
        Instructor <select name="instructorid"><asp:Label ID="Label2" runat="server"></asp:Label></select><br />
        <textarea name="comments" rows="4" cols="60" placeholder="Comments"></textarea><br />
        <input type="submit" value="Add Review" />
    </form>
    <form id="editform" class="hidden" method="post" action="editReview.aspx">
        <h3>Edit Review</h3>
        <input type="hidden" name="rvwid" />
        Lesson <select name="lessid" required="required"><asp:Label ID="Label3" runat="server"></asp:Label></select><br />
        Review Date <input type="date" name="review_date" /><br />
        Instructor <select name="instructorid"><asp:Label ID="Label5" runat="server"></asp:Label></select><br />
        <textarea name="comments" rows="4" cols="60" placeholder="Comments"></textarea><br />
        <input type="submit" value="Update Review" />
    </form>
    <table>
        <thead><tr><th>Lesson</th><th>Review Date</th><th>Instructor</th><th>Comments</th><th>Last Changed</th><th>Changed By</th></tr></thead>
        <tbody id="rows"></tbody>
    </table>
</asp:Content>
