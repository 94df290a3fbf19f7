<%@ Page Language="C#" %>
<%@ Register Assembly="NavMenu" Namespace="VelroRel.NavMenu" TagPrefix="nav" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>NavMenu example</title>
</head>
<body>
    <form runat="server">
        <nav:NavMenu ID="Menu1" runat="server">
            <nav:NavMenuItem Text="News" CssClass="head">
                <nav:NavMenuSubItem Text="Today" NavigationURL="#today" Title="Today's news" Target="_self" CssClass="link" />
                <nav:NavMenuSubItem Text="Archive" NavigationURL="#archive" Title="Older news" Target="_self" CssClass="link" />
            </nav:NavMenuItem>
            <nav:NavMenuItem Text="Help" CssClass="head">
                <nav:NavMenuSubItem Text="Questions" NavigationURL="#faq" Title="Frequently asked" Target="_self" CssClass="link" />
            </nav:NavMenuItem>
        </nav:NavMenu>
        <nav:NavMenu ID="Menu2" runat="server">
            <nav:NavMenuItem Text="About" CssClass="head">
                <nav:NavMenuSubItem Text="Contact" NavigationURL="#contact" Title="Write to us" Target="_self" CssClass="link" />
            </nav:NavMenuItem>
        </nav:NavMenu>
    </form>
</body>
</html>
