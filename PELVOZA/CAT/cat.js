// Helpers of the CAT pages: query-string values and row selection in the tables the pages fill.
// Keys match without case, as the server reads them (the code redirects with soiid and SOIID).
function qs(name) {
    var value = '';
    new URLSearchParams(location.search).forEach(function (v, k) { if (k.toLowerCase() === name.toLowerCase() && !value) value = v; });
    return value;
}

// A click on a row of a table with class "rows" selects it; tables with data-multi keep several.
document.addEventListener('click', function (e) {
    var tr = e.target.closest ? e.target.closest('table.rows tbody tr') : null;
    if (!tr) return;
    var multi = tr.closest('table').hasAttribute('data-multi');
    if (!multi) Array.prototype.forEach.call(tr.parentNode.rows, function (r) { if (r !== tr) r.classList.remove('selected'); });
    if (multi) tr.classList.toggle('selected'); else tr.classList.add('selected');
});

function selectedrows(tableid) {
    return Array.prototype.slice.call(document.querySelectorAll('#' + tableid + ' tbody tr.selected'));
}

// The text of cell i of the selected row, or null (with a message) when no row is selected.
function selectedcell(tableid, i) {
    var rows = selectedrows(tableid);
    if (rows.length === 0) { alert('Select a row first'); return null; }
    return rows[0].cells[i].textContent;
}

// Sets a select to the value given, where it has that option.
function choose(selectid, value) {
    var s = document.getElementById(selectid);
    if (s && value) s.value = value;
}
