<%@ Page Title="Calendar" Language="C#" MasterPageFile="~/Header.Master" AutoEventWireup="true" CodeBehind="Calendar.aspx.cs" Inherits="PELVOZA.calendar.Calendar" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script>
        // Lists the events of the feed, each a link to its page; the feed's end is the day after the last.
        function lastday(end) {
            var d = new Date(end + 'T00:00:00');
            d.setDate(d.getDate() - 1);
            return d.getFullYear() + '-' + ('0' + (d.getMonth() + 1)).slice(-2) + '-' + ('0' + d.getDate()).slice(-2);
        }
        function loadevents() {
            var xhr = new XMLHttpRequest();
            xhr.open('GET', 'getCalendardata.ashx');
            xhr.onload = function () {
                var events = JSON.parse(xhr.responseText);
                events.sort(function (a, b) { return a.start < b.start ? -1 : a.start > b.start ? 1 : 0; });
                var body = document.getElementById('events');
                events.forEach(function (ev) {
                    var tr = document.createElement('tr');
                    tr.style.backgroundColor = ev.color;
                    tr.style.color = ev.textColor;
                    var a = document.createElement('a');
                    a.href = ev.url;
                    a.textContent = ev.title;
                    a.style.color = ev.textColor;
                    [a, ev.start, lastday(ev.end)].forEach(function (v) {
                        var td = document.createElement('td');
                        if (typeof v === 'string') td.textContent = v; else td.appendChild(v);
                        tr.appendChild(td);
                    });
                    body.appendChild(tr);
                });
            };
            xhr.send();
        }
        document.addEventListener('DOMContentLoaded', loadevents);
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Calendar</h2>
    <table>
        <thead><tr><th>Event</th><th>Start</th><th>End</th></tr></thead>
        <tbody id="events"></tbody>
    </table>
    <h3>Add Event</h3>
    <form method="post" action="addevent.aspx">
        <input type="text" name="title" placeholder="Event Title" required="required" /><br />
        <input type="text" name="description" placeholder="Event Description" required="required" /><br />
        <select name="eventtype" required="required">
            <option value="">Event Type</option>
            <option>Meeting</option>
            <option>Conference</option>
            <option>Holiday</option>
        </select><br />
        Start Date <input type="date" name="startdate" required="required" />
        End Date <input type="date" name="enddate" required="required" /><br />
        Start Time <input type="time" name="starttime" />
        End Time <input type="time" name="endtime" /><br />
        <input type="submit" value="Add Event" />
    </form>
    <h3>Add Time Off</h3>
    <form method="post" action="addtimeoff.aspx">
        <asp:Label ID="Label1" runat="server"></asp:Label><br />
        <input type="text" name="timeoffdescription" placeholder="Description" required="required" /><br />
        Start Date <input type="date" name="timeoffstartdate" required="required" />
        End Date <input type="date" name="timeoffenddate" required="required" /><br />
        Start Time <input type="time" name="timeoffstarttime" />
        End Time <input type="time" name="timeoffendtime" /><br />
        <input type="submit" value="Add Time Off" />
    </form>
</asp:Content>
