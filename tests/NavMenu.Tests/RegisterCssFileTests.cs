/*
 * Runs a real Page lifecycle in-process to check how the menu puts a custom stylesheet into the
 * page head. The helper places a head and the menu on a new Page, gives the request a browser that
 * reports script and DOM versions, and calls ProcessRequest, so the page events fire. The tests
 * expect one link to the custom file whether or not the head already has it, and no
 * WebResource.axd reference inside the head.
 */
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Xunit;

namespace NavMenu.Tests
{
    public class RegisterCssFileTests
    {
        // Runs a page holding a head and the menu in-process, as a script-capable browser asks for it.
        static string RenderPage(HtmlHead head, VelroRel.NavMenu.NavMenu menu)
        {
            var page = new Page();
            page.Controls.Add(head);
            page.Controls.Add(menu);
            var writer = new StringWriter();
            var request = new HttpRequest("Default.aspx", "http://localhost/Default.aspx", "");
            // Only these two capability keys are supplied.
            request.Browser = new HttpBrowserCapabilities { Capabilities = new Hashtable { { "ecmascriptversion", "3.0" }, { "w3cdomversion", "1.0" } } };
            // ProcessRequest drives the whole page lifecycle and writes the response into writer,
            // whose text is returned.
            page.ProcessRequest(new HttpContext(request, new HttpResponse(writer)));
            return writer.ToString();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CustomCssFileIsLinkedOnce(bool headLinksItAlready)
        {
            var head = new HtmlHead();
            if (headLinksItAlready)
                head.Controls.Add(new HtmlLink { Href = "styles/menu.css" });
            var menu = new VelroRel.NavMenu.NavMenu { ID = "Menu1", CssFilePath = "styles/menu.css" };

            string html = RenderPage(head, menu);

            Assert.Single(Regex.Matches(html, "<link href=\"styles/menu.css\""));
            // Only the head section is searched, so WebResource.axd URLs elsewhere in the page do
            // not count.
            Assert.DoesNotContain("WebResource.axd?d=", Regex.Match(html, "<head>.*</head>", RegexOptions.Singleline).Value);
        }

        [Fact]
        public void PreRenderHandlersOfThePageRun()
        {
            var menu = new VelroRel.NavMenu.NavMenu { ID = "Menu1", CssFilePath = "styles/menu.css" };
            bool raised = false;
            // Checks that handlers attached by callers to the menu's PreRender are still raised
            // once a custom CSS path is set.
            menu.PreRender += delegate { raised = true; };

            RenderPage(new HtmlHead(), menu);

            Assert.True(raised);
        }
    }
}
