<%@ Page Title="Manage Users" Language="C#" MasterPageFile="~/SiteMaster.master" AutoEventWireup="true" CodeBehind="ManageUsers.aspx.cs" Inherits="WebRSSBuilder.ASP.ManageUsers" %>
<asp:Content ID="BodyContent" runat="server" ContentPlaceHolderID="MainContent">
    <asp:ToolkitScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
    <asp:UpdatePanel ID="updatepanel1" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="Label1" runat="server" Text="Users" /></h2>
            <asp:Label ID="Label2" runat="server" Text="User name:" AssociatedControlID="TextBoxUserName" />
            <asp:TextBox ID="TextBoxUserName" runat="server" />
            <asp:AutoCompleteExtender ID="autoComplete1" runat="server" TargetControlID="TextBoxUserName" ServiceMethod="GetAllUsers" />
            <asp:Button ID="ButtonSearch" runat="server" Text="Search" OnClick="ButtonSearch_Click" />
            <asp:CheckBoxList ID="RoleList" runat="server" Visible="false" />
            <asp:LinkButton ID="LinkButtonSave" runat="server" Text="Save" OnClick="LinkButtonSave_Click" />
            <asp:LinkButton ID="LinkButtonCancel" runat="server" Text="Cancel" OnClick="LinkButtonCancel_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
