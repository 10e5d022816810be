// The build lists (activesoibuilds.aspx, archivedsoibuilds.aspx): a click selects a row; the
// buttons go to a page with the build id from the row's hidden fifth cell.
var selectedbuild = null;

function selectbuild(event) {
    var tr = event.target.closest('tr');
    if (!tr || tr.cells.length < 5) return;
    if (selectedbuild) selectedbuild.style.backgroundColor = '';
    selectedbuild = tr;
    tr.style.backgroundColor = 'lightblue';
}

function gobuild(link, question) {
    if (!selectedbuild) return;
    if (question && !confirm(question)) return;
    window.location.href = link + encodeURIComponent(selectedbuild.cells[4].textContent);
}
