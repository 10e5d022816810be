// The build lists (activesoibuilds.aspx, archivedsoibuilds.aspx): a click selects a row; the
// buttons go to a page with the build id from the row's hidden fifth cell; Archive posts the
// session's token there.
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

function postbuild(link, token) {
    if (!selectedbuild) return;
    var form = document.createElement('form');
    form.method = 'post';
    form.action = link + encodeURIComponent(selectedbuild.cells[4].textContent);
    var field = document.createElement('input');
    field.type = 'hidden';
    field.name = 'token';
    field.value = token;
    form.appendChild(field);
    document.body.appendChild(form);
    form.submit();
}
