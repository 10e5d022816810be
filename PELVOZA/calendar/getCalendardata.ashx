<%@ WebHandler Language="C#" CodeBehind="getCalendardata.ashx.cs" Class="PELVOZA.calendar.getCalendardata" %>
