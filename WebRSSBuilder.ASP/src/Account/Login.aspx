<%@ Page Title="Log In" Language="C#" MasterPageFile="~/SiteMaster.master" %>
<asp:Content ID="BodyContent" runat="server" ContentPlaceHolderID="MainContent">
    <h2>Log In</h2>
    <p><a href="Register.aspx">Register</a> if you don't have an account.</p>
    <asp:Login ID="LoginUser" runat="server" />
</asp:Content>
