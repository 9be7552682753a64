<%@ Page Title="Manage Files" Language="C#" MasterPageFile="~/SiteMaster.master" AutoEventWireup="true" CodeBehind="ManageFiles.aspx.cs" Inherits="WebRSSBuilder.ASP.ManageFiles" %>
<asp:Content ID="BodyContent" runat="server" ContentPlaceHolderID="MainContent">
    <asp:ToolkitScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <h2><asp:Label ID="Label2" runat="server" Text="Files" /></h2>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" DataKeyNames="FileID" DataSourceID="LinqDataSource1">
                <Columns>
                    <asp:BoundField DataField="FileID" HeaderText="ID" ReadOnly="True" />
                    <asp:BoundField DataField="FileName" HeaderText="File Name" />
                    <asp:BoundField DataField="FileURL" HeaderText="File URL" />
                    <asp:TemplateField HeaderText="Role">
                        <ItemTemplate><%# Eval("aspnet_Role.RoleName") %></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:Button ID="Button2" runat="server" Text="Add File" OnClick="Button2_Click" CausesValidation="false" />
            <asp:ModalPopupExtender ID="Button2_ModalPopupExtender" runat="server" TargetControlID="Button2" PopupControlID="PopupPanel" />
            <asp:Panel ID="PopupPanel" runat="server" Visible="false">
                <asp:DetailsView ID="DetailsView1" runat="server" AutoGenerateRows="False" DataKeyNames="FileID" DataSourceID="LinqDataSource1" DefaultMode="Insert" Visible="false">
                    <Fields>
                        <asp:TemplateField HeaderText="File Name">
                            <InsertItemTemplate>
                                <asp:TextBox ID="TextBoxFileName" runat="server" Text='<%# Bind("FileName") %>' />
                                <asp:RequiredFieldValidator ID="RequiredFileName" runat="server" ControlToValidate="TextBoxFileName" ErrorMessage="Enter a file name" />
                            </InsertItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="File URL">
                            <InsertItemTemplate>
                                <asp:TextBox ID="TextBoxFileURL" runat="server" Text='<%# Bind("FileURL") %>' />
                                <asp:RequiredFieldValidator ID="RequiredFileURL" runat="server" ControlToValidate="TextBoxFileURL" ErrorMessage="Enter the file's path or URL" />
                            </InsertItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Role">
                            <InsertItemTemplate>
                                <asp:DropDownList ID="DropDownListRole" runat="server" DataSourceID="LinqDataSource2" DataTextField="RoleName" DataValueField="RoleId" SelectedValue='<%# Bind("RoleID") %>' />
                            </InsertItemTemplate>
                        </asp:TemplateField>
                    </Fields>
                </asp:DetailsView>
                <asp:LinkButton ID="btnSave" runat="server" Text="Save" OnClick="BtnSave_Click" />
                <asp:LinkButton ID="btnClose" runat="server" Text="Close" CausesValidation="false" />
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
    <stubs:LinqDataSource ID="LinqDataSource1" runat="server" ContextTypeName="WebRSSBuilder.ASP.SourceDataContext" TableName="Files" EnableInsert="True" />
    <asp:LinqDataSource ID="LinqDataSource2" runat="server" ContextTypeName="WebRSSBuilder.ASP.SourceDataContext" TableName="aspnet_Roles" />
</asp:Content>
