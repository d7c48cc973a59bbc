<%@ Control Language="C#" AutoEventWireup="true" Inherits="SUIE.ControlTemplates.TabConfigurationEditorPartUserControl, SUIE" %>
<asp:HiddenField ID="hiddenFieldDetectRequest" runat="server" Value="0" />
<div><asp:CheckBox ID="chkEnabled" runat="server" Text="Show the web parts of this zone as tabs" /></div>
<div>
    Tabs:
    <asp:RadioButton ID="rdbHorizontal" runat="server" GroupName="TabOrientation" Text="Across the top" />
    <asp:RadioButton ID="rdbVertical" runat="server" GroupName="TabOrientation" Text="Down the left side" />
</div>
<div>
    <asp:Label runat="server" AssociatedControlID="ddlTheme" Text="Theme:" />
    <asp:DropDownList ID="ddlTheme" runat="server" />
</div>
