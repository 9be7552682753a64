<%@ Page Title="View" Language="C#" MasterPageFile="~/SiteMaster.master" AutoEventWireup="true" CodeBehind="ViewRss.aspx.cs" Inherits="WebRSSBuilder.ASP.ViewRss" %>
<asp:Content ID="BodyContent" runat="server" ContentPlaceHolderID="MainContent">
    <asp:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" />
    <asp:UpdateProgress ID="UpdateProgress1" runat="server">
        <ProgressTemplate>Working...</ProgressTemplate>
    </asp:UpdateProgress>
    <p>
        <asp:Button ID="ButtonSave" runat="server" Text="Save" OnClick="ButtonSave_Click" />
        <asp:Button ID="ButtonCancel" runat="server" Text="Cancel" OnClick="ButtonCancel_Click" CausesValidation="false" />
    </p>
    <h2><asp:Label ID="LabelFeedTitle" runat="server" Text="Channel" /></h2>
    <table>
        <tr><td><asp:Label ID="LabelTitle" runat="server" Text="Title:" /></td><td><asp:TextBox ID="TextBoxTitle" runat="server" /></td></tr>
        <tr><td><asp:Label ID="LabelURL" runat="server" Text="Web URL:" /></td><td><asp:TextBox ID="TextBoxURL" runat="server" /></td></tr>
        <tr><td><asp:Label ID="LabelCopyright" runat="server" Text="Copyright:" /></td><td><asp:TextBox ID="TextBoxCopyright" runat="server" /></td></tr>
        <tr><td><asp:Label ID="LabelLanguage" runat="server" Text="Language:" /></td><td><asp:TextBox ID="TextBoxLanguage" runat="server" /></td></tr>
        <tr><td><asp:Label ID="LabelEditor" runat="server" Text="Editor:" /></td><td><asp:TextBox ID="TextBoxEditor" runat="server" /></td></tr>
        <tr><td><asp:Label ID="LabelWebMaster" runat="server" Text="Web master:" /></td><td><asp:TextBox ID="TextBoxWebMaster" runat="server" /></td></tr>
        <tr><td><asp:Label ID="LabelDescription" runat="server" Text="Description:" /></td><td><asp:TextBox ID="TextBoxDescription" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><td><asp:Label ID="LabelSubject" runat="server" Text="Subject:" /></td><td><asp:TextBox ID="TextBoxSubject" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label9" runat="server" Text="Published:" /></td><td>
            <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
                <asp:TextBox ID="TextBoxPubDate" runat="server" />
                <asp:CalendarExtender ID="TextBoxPubDate_CalendarExtender" runat="server" TargetControlID="TextBoxPubDate" />
            </ContentTemplate></asp:UpdatePanel></td></tr>
        <tr><td><asp:Label ID="Label10" runat="server" Text="Last build:" /></td><td>
            <asp:UpdatePanel ID="UpdatePanel3" runat="server"><ContentTemplate>
                <asp:TextBox ID="TextBoxLastBuild" runat="server" />
                <asp:CalendarExtender ID="TextBoxLastBuild_CalendarExtender" runat="server" TargetControlID="TextBoxLastBuild" />
            </ContentTemplate></asp:UpdatePanel></td></tr>
    </table>
    <h3><asp:Label ID="LabelImageTitle" runat="server" Text="Image" /></h3>
    <table>
        <tr><td><asp:Label ID="LabelImageURL" runat="server" Text="URL:" /></td><td><asp:TextBox ID="TextBoxImageURL" runat="server" /></td></tr>
        <tr><td><asp:Label ID="LabelImgTitle" runat="server" Text="Title:" /></td><td><asp:TextBox ID="TextBoxImgTitle" runat="server" /></td></tr>
        <tr><td><asp:Label ID="LabelImgLink" runat="server" Text="Link:" /></td><td><asp:TextBox ID="TextBoxImgLink" runat="server" /></td></tr>
    </table>
    <h3><asp:Label ID="LabelStyleSheetTitle" runat="server" Text="Style sheet" /></h3>
    <table>
        <tr><td><asp:Label ID="LabelType" runat="server" Text="Type:" /></td><td>
            <asp:DropDownList ID="DropDownListType" runat="server">
                <asp:ListItem>text/xsl</asp:ListItem>
                <asp:ListItem>text/css</asp:ListItem>
            </asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="LabelLink" runat="server" Text="Link:" /></td><td><asp:TextBox ID="TextBoxLink" runat="server" /></td></tr>
    </table>
    <stubs:ObjectDataSource ID="ObjectDataSource2" runat="server" TypeName="WebRSSBuilder.Core.RSSObjectDataProvider" DataObjectTypeName="WebRSSBuilder.Core.RSSItem"
        SelectMethod="GetItem" InsertMethod="Add" UpdateMethod="Update" DeleteMethod="Delete"
        OnObjectCreating="ObjectDataSource2_ObjectCreating" OnInserting="ObjectDataSource2_Inserting" OnInserted="ObjectDataSource2_Inserted"
        OnUpdating="ObjectDataSource2_Updating" OnUpdated="ObjectDataSource2_Updated" OnDeleting="ObjectDataSource2_Deleting" OnDeleted="ObjectDataSource2_Deleted">
        <SelectParameters>
            <asp:ControlParameter Name="id" ControlID="GridView2" PropertyName="SelectedValue" Type="String" />
        </SelectParameters>
    </stubs:ObjectDataSource>
    <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="WebRSSBuilder.Core.RSSObjectDataProvider" SelectMethod="GetAllItems"
        OnObjectCreating="ObjectDataSource1_ObjectCreating" />
    <h3>Items</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="False" DataKeyNames="Title" DataSourceID="ObjectDataSource1">
                <Columns>
                    <asp:CommandField ShowSelectButton="True" />
                    <asp:BoundField DataField="Title" HeaderText="Title" />
                    <asp:BoundField DataField="PubDate" HeaderText="Published" />
                    <asp:BoundField DataField="Author" HeaderText="Author" />
                </Columns>
            </asp:GridView>
            <asp:DetailsView ID="DetailsView1" runat="server" AutoGenerateRows="False" DataKeyNames="Title" DataSourceID="ObjectDataSource2"
                AutoGenerateInsertButton="True" AutoGenerateEditButton="True" AutoGenerateDeleteButton="True">
                <EmptyDataTemplate>
                    <asp:LinkButton ID="LinkButtonNew" runat="server" CommandName="New" Text="New item" />
                </EmptyDataTemplate>
                <Fields>
                    <asp:BoundField DataField="Title" HeaderText="Title" ReadOnly="True" />
                    <asp:BoundField DataField="Description" HeaderText="Description" />
                    <asp:BoundField DataField="Link" HeaderText="Link" />
                    <asp:BoundField DataField="PubDate" HeaderText="Published" />
                    <asp:BoundField DataField="Author" HeaderText="Author" />
                    <asp:BoundField DataField="Category" HeaderText="Category" />
                    <asp:BoundField DataField="Comments" HeaderText="Comments" />
                    <asp:BoundField DataField="GUID" HeaderText="GUID" />
                    <asp:CheckBoxField DataField="IsPermaLink" HeaderText="Permanent link" />
                    <asp:BoundField DataField="Identifier" HeaderText="Identifier" />
                    <asp:BoundField DataField="TimeOffset" HeaderText="Time offset" />
                    <asp:BoundField DataField="Valid" HeaderText="Valid" />
                    <asp:BoundField DataField="EnclosureUrl" HeaderText="Enclosure URL" />
                    <asp:BoundField DataField="EnclosureType" HeaderText="Enclosure type" />
                    <asp:BoundField DataField="EnclosureLength" HeaderText="Enclosure length" />
                </Fields>
            </asp:DetailsView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
