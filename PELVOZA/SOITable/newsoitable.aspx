<%@ Page Title="New SOI Build" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" EnableViewState="false" CodeBehind="newsoitable1.aspx.cs" Inherits="PELVOZA.SOITable.newsoitable1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script src="rows.js"></script>
    <script>
        var soiid = query('soiid');
        function addurlvariable() {
            window.location.href = 'newsoitable.aspx?soiid=' + encodeURIComponent(document.getElementById('selSOI').value);
        }
        document.addEventListener('DOMContentLoaded', function () {
            if (soiid == '' || soiid == '0') return;
            document.getElementById('selSOI').value = soiid;
            ['soiid', 'editsoiid', 'importsoiid'].forEach(function (n) { document.getElementsByName(n)[0].value = soiid; });
            document.getElementById('newbuild').href = 'savebuild.aspx?soiid=' + encodeURIComponent(soiid);
            document.getElementById('deletetemplate').href = 'deletetemplate.aspx?soiid=' + encodeURIComponent(soiid);
            document.getElementById('template').style.display = 'block';
            // The import numbers its rows from 1, so it is offered for an empty template.
            loadrows('gettemplate.asmx/GetTemplate?soiid=' + encodeURIComponent(soiid), function () {
                document.getElementById('importform').style.display = rows.length ? 'none' : 'block';
            });
        });
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div><h1><span>SOI Template <asp:Label ID="Label1" runat="server"></asp:Label></span></h1></div>
    <hr />
    <br />
    <div style="text-align: center; min-width: 520px;">
        <select id="selSOI" style="width: 450px;" onchange="addurlvariable()">
            <asp:Label ID="Label12" runat="server"></asp:Label>
        </select>
    </div>
    <div id="template" style="display: none;">
        <p>
            <button type="button" onclick="moverow(-1)">Move Up</button>
            <button type="button" onclick="moverow(1)">Move Down</button>
            <button type="button" onclick="editdata()">Edit Row</button>
            <button type="button" onclick="deletedata('&type=template&soiid=' + encodeURIComponent(soiid))">Delete Row</button>
            <a id="newbuild" href="#">New Build from this Template</a>
            <a id="deletetemplate" href="#" onclick="return confirm('Delete the whole template?')">Delete Template</a>
        </p>
        <form runat="server">
            <div style="display: none;">
                <input type="text" id="rowindex" runat="server" clientidmode="Static" style="color:black" value="" />
                <input type="text" id="newrow" runat="server" clientidmode="Static" style="color:black" value="" />
            </div>
            <div id="savebutton" style="display: none; margin-left: 35px;">
                <asp:Button ID="btnSave" runat="server" class="buttongreen" Text="Save Change" OnClick="btnSave_Click" />
                <button type="button" class="buttonred" onclick="canceldrag()">Cancel</button>
            </div>
        </form>
        <table>
            <thead><tr><th>Row</th><th>Day</th><th>Lesson</th><th>Duration</th><th>Pre-brief</th><th>Post-brief</th><th>Missions</th>
                <th>Pilot</th><th>Pilot Prereqs</th><th>CSO</th><th>CSO Prereqs</th><th>SMA</th><th>SMA Prereqs</th><th>LM</th><th>LM Prereqs</th><th>Review</th></tr></thead>
            <tbody id="rows"></tbody>
        </table>
        <h3>Add Row</h3>
        <form method="post" action="newlesson.aspx">
            <input type="hidden" name="soiid" />
            Day <input type="number" name="DAY" min="0" required="required" />
            Lesson <select name="LESSID" required="required"><asp:Label ID="Label2" runat="server"></asp:Label></select><br />
            Duration <input type="text" name="DURATION" pattern="R|[0-9]*\.?[0-9]+" required="required" />
            Pre-brief <input type="number" name="PREBRIEF" min="0" step="any" required="required" />
            Post-brief <input type="number" name="POSTBRIEF" min="0" step="any" required="required" />
            Missions <input type="number" name="MISSIONS" min="0" required="required" /><br />
            <label><input type="checkbox" name="PILOT" /> Pilot</label>
            <select name="PILOTPREREQS" multiple="multiple"><asp:Label ID="Label3" runat="server"></asp:Label></select>
            <label><input type="checkbox" name="CSO" /> CSO</label>
            <select name="CSOPREREQS" multiple="multiple"><asp:Label ID="Label4" runat="server"></asp:Label></select>
            <label><input type="checkbox" name="SMA" /> SMA</label>
            <select name="SMAPREREQS" multiple="multiple"><asp:Label ID="Label5" runat="server"></asp:Label></select>
            <label><input type="checkbox" name="LM" /> LM</label>
            <select name="LMPREREQS" multiple="multiple"><asp:Label ID="Label6" runat="server"></asp:Label></select><br />
            <label><input type="checkbox" name="Review" /> Review</label>
            <input type="submit" value="Add Row" />
        </form>
        <form id="editform" method="post" action="editlesson.aspx" style="display: none;">
            <h3>Edit Row</h3>
            <input type="hidden" name="editsoiid" />
            <input type="hidden" name="editid" />
            Day <input type="number" name="EDITDAY" min="0" required="required" />
            Lesson <select name="EDITLESSID" required="required"><asp:Label ID="Label7" runat="server"></asp:Label></select><br />
            Duration <input type="text" name="EDITDURATION" pattern="R|[0-9]*\.?[0-9]+" required="required" />
            Pre-brief <input type="number" name="EDITPREBRIEF" min="0" step="any" required="required" />
            Post-brief <input type="number" name="EDITPOSTBRIEF" min="0" step="any" required="required" />
            Missions <input type="number" name="EDITMISSIONS" min="0" required="required" /><br />
            <label><input type="checkbox" name="EDITPILOT" /> Pilot</label>
            <select name="EDITPILOTPREREQS" multiple="multiple"><asp:Label ID="Label8" runat="server"></asp:Label></select>
            <label><input type="checkbox" name="EDITCSO" /> CSO</label>
            <select name="EDITCSOPREREQS" multiple="multiple"><asp:Label ID="Label9" runat="server"></asp:Label></select>
            <label><input type="checkbox" name="EDITSMA" /> SMA</label>
            <select name="EDITSMAPREREQS" multiple="multiple"><asp:Label ID="Label10" runat="server"></asp:Label></select>
            <label><input type="checkbox" name="EDITLM" /> LM</label>
            <select name="EDITLMPREREQS" multiple="multiple"><asp:Label ID="Label11" runat="server"></asp:Label></select><br />
            <label><input type="checkbox" name="EDITReview" /> Review</label>
            <input type="submit" value="Save Row" />
        </form>
        <form id="importform" method="post" action="importSOITemplatedata.aspx" enctype="multipart/form-data" style="display: none;">
            <h3>Import Rows from Excel</h3>
            <input type="hidden" name="importsoiid" />
            <input type="file" name="myfile" accept=".xls,.xlsx" required="required" />
            <input type="submit" value="Import" />
        </form>
    </div>
</asp:Content>
