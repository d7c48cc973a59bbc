<%@ Control Language="C#" AutoEventWireup="true" Inherits="SUIE.ControlTemplates.AccordionConfigurationEditorPartUserControl, SUIE" %>
<asp:HiddenField ID="hiddenFieldDetectRequest" runat="server" Value="0" />
<div><asp:CheckBox ID="chkEnabled" runat="server" Text="Show the web parts of this zone as an accordion" /></div>
<div><asp:CheckBox ID="chkFirstItemOpen" runat="server" Text="Open the first section" /></div>
<div><asp:CheckBox ID="chkAutoHeight" runat="server" Text="Give every section the height of the tallest" /></div>
<div><asp:CheckBox ID="chkClearStyle" runat="server" Text="Fit each section to its content" /></div>
<div><asp:CheckBox ID="chkCollapsible" runat="server" Text="Allow all sections to be closed" /></div>
<div>
    <asp:Label runat="server" AssociatedControlID="ddlIcon" Text="Icon:" />
    <asp:DropDownList ID="ddlIcon" runat="server">
        <asp:ListItem Value="arrow" Text="Arrow" />
        <asp:ListItem Value="plus" Text="Plus and minus" />
        <asp:ListItem Value="none" Text="None" />
    </asp:DropDownList>
</div>
<div>
    <asp:Label runat="server" AssociatedControlID="ddlEvent" Text="Open a section on:" />
    <asp:DropDownList ID="ddlEvent" runat="server">
        <asp:ListItem Value="click" Text="Click" />
        <asp:ListItem Value="mouseover" Text="Mouse over" />
    </asp:DropDownList>
</div>
<div>
    <asp:Label runat="server" AssociatedControlID="ddlTheme" Text="Theme:" />
    <asp:DropDownList ID="ddlTheme" runat="server" />
</div>
