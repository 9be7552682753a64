<%@ Page Title="Error" Language="C#" MasterPageFile="~/SiteMaster.master" AutoEventWireup="true" CodeBehind="Error.aspx.cs" Inherits="WebRSSBuilder.ASP.Error" %>
<asp:Content ID="BodyContent" runat="server" ContentPlaceHolderID="MainContent">
    <h2><asp:Label ID="LabelErrorNo" runat="server" /></h2>
    <p><asp:Label ID="LabelMsg" runat="server" /></p>
</asp:Content>
