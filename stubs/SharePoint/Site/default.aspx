<%-- Stand-in for SharePoint 2010: the example web part page, with the Accordion and the Tabber each in a zone. --%>
<%@ Page Language="C#" Inherits="Microsoft.SharePoint.WebPartPages.WebPartPage" %>
<%@ Register TagPrefix="WebPartPages" Namespace="Microsoft.SharePoint.WebPartPages" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="SUIE" Namespace="SUIE" Assembly="SUIE" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>SUIE example page</title>
</head>
<body>
    <form id="aspnetForm" runat="server">
    <table width="100%">
        <tr>
            <td valign="top" width="50%">
                <WebPartPages:WebPartZone runat="server" ID="Left">
                    <ZoneTemplate>
                        <SUIE:Accordion runat="server" ID="Accordion1" Title="Accordion"
                            AccordionEnabled="True" AccordionFirstItemOpened="True" AccordionAutoHeight="True"
                            AccordionClearStyle="True" AccordionCollapsible="True"
                            AccordionIcon="arrow" AccordionEvent="click" AccordionTheme="ui-lightness" />
                        <WebPartPages:ContentEditorWebPart runat="server" ID="Announcements" Title="Announcements">
                            <p>The car park is closed on Friday.</p>
                        </WebPartPages:ContentEditorWebPart>
                        <WebPartPages:ContentEditorWebPart runat="server" ID="Links" Title="Links">
                            <ul><li>Intranet home</li><li>Expenses</li></ul>
                        </WebPartPages:ContentEditorWebPart>
                        <WebPartPages:ContentEditorWebPart runat="server" ID="Contacts" Title="Contacts">
                            <p>Help desk: extension 4000.</p>
                        </WebPartPages:ContentEditorWebPart>
                    </ZoneTemplate>
                </WebPartPages:WebPartZone>
            </td>
            <td valign="top" width="50%">
                <WebPartPages:WebPartZone runat="server" ID="Right">
                    <ZoneTemplate>
                        <SUIE:Tabber runat="server" ID="Tabber1" Title="Tabber"
                            TabsEnabled="True" TabOrientation="horizontal" TabTheme="ui-lightness" />
                        <WebPartPages:ContentEditorWebPart runat="server" ID="News" Title="News">
                            <p>The new building opens in March.</p>
                        </WebPartPages:ContentEditorWebPart>
                        <WebPartPages:ContentEditorWebPart runat="server" ID="Events" Title="Events">
                            <p>Summer party on 4 July.</p>
                        </WebPartPages:ContentEditorWebPart>
                        <WebPartPages:ContentEditorWebPart runat="server" ID="Documents" Title="Documents">
                            <p>Policies and forms are in the document library.</p>
                        </WebPartPages:ContentEditorWebPart>
                    </ZoneTemplate>
                </WebPartPages:WebPartZone>
            </td>
        </tr>
    </table>
    </form>
</body>
</html>
