using System.Web.UI;

//内建的CSS样式文件与脚本文件，通过WebResource.axd提供
[assembly: WebResource("NavMenu.CSS.NavMenu.css", "text/css")]
[assembly: WebResource("NavMenu.Javascript.NavMenu.js", "text/javascript")]
