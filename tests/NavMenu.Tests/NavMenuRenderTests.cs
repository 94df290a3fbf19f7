/*
 * Builds a two-group menu in code, renders it with RenderControl, and checks the markup: a span
 * per group carrying its CSS class and text, and an anchor per link with title, href, target and
 * class.
 */
using System.IO;
using System.Web.UI;
using VelroRel.NavMenu;
using Xunit;

namespace NavMenu.Tests
{
    public class NavMenuRenderTests
    {
        [Fact]
        public void RendersGroupsAndLinksBuiltInCode()
        {
            var menu = new VelroRel.NavMenu.NavMenu { ID = "Menu1" };
            var news = new NavMenuItem("head", "News");
            var help = new NavMenuItem("help", "Help");
            menu.ListItems.Add(news);
            menu.ListItems.Add(help);
            // The asserted anchor shows how the arguments map: the first becomes title, the second
            // the link text, the fourth class and the fifth target.
            news.Items.Add(new NavMenuSubItem("Today's news", "Today", "", "link", "_blank") { NavigationURL = "today.aspx" });
            var old = new NavMenuSubItem("Old", "Archive", "", "link", "") { NavigationURL = "old.aspx" };
            news.Items.Add(old);
            // Adding and then removing a link checks that removal from a group's Items keeps it
            // out of the output, as the Archive and old.aspx checks confirm.
            news.Items.Remove(old);
            help.Items.Add(new NavMenuSubItem("FAQ", "Questions", "", "faq", "_self") { NavigationURL = "faq.aspx" });

            var text = new StringWriter();
            menu.RenderControl(new HtmlTextWriter(text));
            string html = text.ToString();

            // The container id is built from the control ID, so "Menu1" gives "Menu1_Container".
            Assert.Contains("id=\"Menu1_Container\"", html);
            Assert.Contains("<span class=\"head\">News</span>", html);
            Assert.Contains("<span class=\"help\">Help</span>", html);
            // The expected anchor is matched exactly, including the double space after "<a", so
            // any change in how attributes are written fails this check.
            Assert.Contains("<a  title=\"Today's news\" href=\"today.aspx\" target=\"_blank\" class=\"link\">Today</a>", html);
            Assert.Contains("<a  title=\"FAQ\" href=\"faq.aspx\" target=\"_self\" class=\"faq\">Questions</a>", html);
            Assert.DoesNotContain("Archive", html);
            Assert.DoesNotContain("old.aspx", html);
        }
    }
}
