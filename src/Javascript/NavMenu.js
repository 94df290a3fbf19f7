// NavMenu 客户端脚本：点击组的标题，在折叠(collapsed)与展开(expanded)之间切换该组
function NavMenu(containerId) {
    this.container = document.getElementById(containerId);
}

NavMenu.prototype.init = function () {
    var groups = this.container.getElementsByTagName("div");
    for (var i = 0; i < groups.length; i++) {
        groups[i].getElementsByTagName("span")[0].onclick = function () {
            var group = this.parentNode;
            group.className = (group.className == "collapsed") ? "expanded" : "collapsed";
        };
    }
};
