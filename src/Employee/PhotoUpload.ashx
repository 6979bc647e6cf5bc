<%@ WebHandler Language="C#" CodeBehind="PhotoUpload.ashx.cs" Class="Employee_PhotoUpload" %>
