// The row editor of newsoitable.aspx (an SOI's template) and editsoitable.aspx (a build): loads
// the rows as JSON from the page's service, selects a row, fills the edit form from it, goes to
// its delete link, and moves rows, filling rowindex (old row numbers) and newrow (new ones) for
// the Save Change postback.
var rows = [], selected = -1;

function query(name) {
    return new URLSearchParams(window.location.search).get(name) || '';
}

function loadrows(url, done) {
    var xhr = new XMLHttpRequest();
    xhr.open('GET', url);
    xhr.onload = function () {
        rows = JSON.parse(xhr.responseText);
        showrows();
        if (done) done();
    };
    xhr.send();
}

function flag(value) { return value == 'True' || value == 1 ? 'X' : ''; }

function showrows() {
    var body = document.getElementById('rows');
    body.innerHTML = '';
    rows.forEach(function (r, i) {
        var tr = document.createElement('tr');
        // Day and prerequisites come as HTML: days out of sequence and unmet prerequisites are marked.
        [[i + 1], [r.DAYSTRING, 1], [r.LESSON], [r.DURATION], [r.PREBRIEF], [r.POSTBRIEF], [r.NUM_MISSIONS],
            [flag(r.PILOT)], [r.PILOT_PREREQS, 1], [flag(r.CSO)], [r.CSO_PREREQS, 1], [flag(r.SMA)], [r.SMA_PREREQS, 1],
            [flag(r.LM)], [r.LM_PREREQS, 1], [flag(r.REVIEW)]].forEach(function (c) {
            var td = document.createElement('td');
            if (c[1]) td.innerHTML = c[0]; else td.textContent = c[0] == null ? '' : c[0];
            tr.appendChild(td);
        });
        if (i == selected) tr.style.backgroundColor = 'lightblue';
        tr.onclick = function () { selected = i; showrows(); };
        body.appendChild(tr);
    });
}

function moverow(step) {
    var to = selected + step;
    if (selected < 0 || to < 0 || to >= rows.length) return;
    var r = rows[selected];
    rows[selected] = rows[to];
    rows[to] = r;
    selected = to;
    document.getElementById('rowindex').value = rows.map(function (r) { return r.ROW; }).join(',');
    document.getElementById('newrow').value = rows.map(function (r, i) { return i + 1; }).join(',');
    document.getElementById('savebutton').style.display = 'block';
    showrows();
}

function canceldrag() {
    window.location.reload();
}

function choose(select, list) {
    var ids = (list || '').split(',');
    for (var i = 0; i < select.options.length; i++)
        select.options[i].selected = ids.indexOf(select.options[i].value) >= 0;
}

function editdata() {
    if (selected < 0) return;
    var r = rows[selected], f = document.getElementById('editform').elements;
    f['editid'].value = r.ID;
    f['EDITDAY'].value = r.DAY;
    f['EDITLESSID'].value = r.LESSID;
    f['EDITDURATION'].value = r.DURATION;
    f['EDITPREBRIEF'].value = r.PREBRIEF;
    f['EDITPOSTBRIEF'].value = r.POSTBRIEF;
    f['EDITMISSIONS'].value = r.NUM_MISSIONS;
    ['PILOT', 'CSO', 'SMA', 'LM'].forEach(function (crew) {
        f['EDIT' + crew].checked = r[crew] == 'True';
        choose(f['EDIT' + crew + 'PREREQS'], r[crew + '_PREREQ_LIST']);
    });
    f['EDITReview'].checked = r.REVIEW == 1;
    document.getElementById('editform').style.display = 'block';
}

// rest: the link's query after the row id (type and owner).
function deletedata(rest) {
    if (selected < 0) return;
    if (confirm('Delete this row?')) window.location.href = 'deletelesson.aspx?selid=' + rows[selected].ID + rest;
}
