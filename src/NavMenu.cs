/*
 * Implements an ASP.NET server control that renders a two-level navigation menu from top-level
 * NavMenuItem entries, each holding NavMenuSubItem links, kept in the NavMenuItems and
 * NavMenuSubItems collections. Page markup or the designer fills ListItems through ParseChildren
 * and the collection editors. RenderContents writes a container div whose id is the ClientID plus
 * "_Container", with one div per item, a span heading and one anchor per subitem. In OnPreRender
 * the control adds a stylesheet link to the page head, registers the embedded script and a startup
 * script that builds a client-side menu on that same container id, so the rendered id and the
 * script id must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web.UI.Design;

namespace VelroRel.NavMenu
{

    #region NavMenu实体对象
    //为NavMenuItem实体添加类型转换器
    [TypeConverter(typeof(NavMenuItemConverter))]
    [ParseChildren(true, "Items")]
    public class NavMenuItem
    {
        /// <summary>
        /// Chains to the two-argument constructor with empty strings, so CssClass and Text start as
        /// "" rather than null.
        /// </summary>
        public NavMenuItem()
            : this(string.Empty, string.Empty)
        {

        }

        private string _CssClass = "";
        private string _Text = "";

        /// <summary>
        /// Items is not touched here; its collection is created lazily on the first read.
        /// </summary>
        public NavMenuItem(string cssname, string text)
        {
            CssClass = cssname;
            Text = text;

        }
     
        /// <summary> 
        ///设置属性CssClass的值
        /// </summary>
        [NotifyParentProperty(true)]
        [Category("Behavior")]
        [DefaultValue("")]
        [Description("项的样式")]
        public string CssClass
        {
            get { return _CssClass; }
            set { _CssClass = value; }
        }

        /// <summary> 
        ///设置属性_Text的值
        /// </summary>
        [Description("项文本")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Category("Behavior")]
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <summary>
        /// Left null until the Items getter first runs, so the getter never returns null but each
        /// read of an empty item allocates a collection.
        /// </summary>
        private NavMenuSubItems _Items;  
        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        [Category("Behavior")]
        [Description("项集合")]
        [Editor(typeof(NavMenuSubItemEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NavMenuSubItems Items
        {
            get
            {
                if (_Items == null)
                {
                    _Items = new NavMenuSubItems();
                }

                return _Items;
            }

        }

    }

    #endregion

    /// <summary>
    /// Design-time editor for NavMenuItem.Items: each entry it adds is a new NavMenuSubItem, and
    /// only one entry can be selected at a time.
    /// </summary>
    public class NavMenuSubItemEditor : CollectionEditor
    {
        public NavMenuSubItemEditor(Type type)
            : base(type)
        {
        }
        protected override bool CanSelectMultipleInstances()
        {
            return false;
        }
        protected override Type CreateCollectionItemType()
        {
            return typeof(NavMenuSubItem);
        }

    }
  
    //为NavMenuSubItem实体添加类型转换器
    [TypeConverter(typeof(NavMenuSubItemConverter))]
    public class NavMenuSubItem
    {
        #region  构造函数
        /// <summary>
        /// Passes five empty strings, so every field starts as "" and NavigationURL, which no
        /// constructor takes, keeps its initializer value.
        /// </summary>
        public NavMenuSubItem()
            : this(string.Empty, string.Empty,string.Empty, string.Empty, string.Empty)
        {

        }

        #endregion

        //Member Field
        private string _Title = "";
        private string _Text = "";
        private string _CurrentCssClass = "";
        private string _CssClass = "";
        private string _Target = "";
        private string _NavigationURL = "";


        /// <summary>
        /// Argument order is title, text, current style, style, target; NavigationURL must be set
        /// afterwards through its property.
        /// </summary>
        public NavMenuSubItem(string title, string text,string currentstyle, string style,  string target)
        {
            this._Title = title;
            this._Text = text;
            this._CurrentCssClass = currentstyle;
            this._CssClass = style;
            this.Target = target;

        }

        /// <summary> 
        ///设置属性_Title的值
        /// </summary>
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Category("Behavior")]
        [Description("标题提示ToolTip")]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        /// <summary> 
        ///设置属性_Text的值
        /// </summary>
        [NotifyParentProperty(true)]
        [Category("Behavior")]
        [DefaultValue("")]
        [Description("标题")]
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <summary> 
        ///设置属性CssClass的值
        /// </summary>
        [NotifyParentProperty(true)]
        [Description("被选中时的样式")]
        [Category("Behavior")]
        [DefaultValue("")]
        public string CurrentCssClass
        {
            get { return _CurrentCssClass; }
            set { _CurrentCssClass = value; }
        }

        /// <summary> 
        ///设置属性CssClass的值
        /// </summary>
        [Category("Behavior")]
        [DefaultValue("")]
        [Description("未被选中时的样式")]
        [NotifyParentProperty(true)]
        public string CssClass
        {
            get { return _CssClass; }
            set { _CssClass = value; }
        }

        /// <summary> 
        ///设置属性_Target的值
        /// </summary>
        [NotifyParentProperty(true)]
        [Description("Target")]
        [Category("Behavior")]
        [DefaultValue("")]
        public string Target
        {
            get { return _Target; }
            set { _Target = value; }
        }

        /// <summary> 
        ///设置属性_NavigationURL的值
        /// </summary> 
        [DefaultValue("")]
        [Category("Behavior")]
        [Description("NavgationURL")]
        [NotifyParentProperty(true)]
        [System.ComponentModel.Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(System.Drawing.Design.UITypeEditor))]        
        public string NavigationURL
        {
            get { return _NavigationURL; }
            set { _NavigationURL = value; }
        }

    }

    /// <summary>
    /// ParseChildren(true, "ListItems") makes inner markup of the tag populate ListItems rather
    /// than child controls.
    /// </summary>
    [ToolboxData("<{0}:NavMenu runat=server></{0}:NavMenu>")]
    //为该控件添加一个设计器
    [Designer(typeof(NavMenuDesigner))]
    [ParseChildren(true, "ListItems")]
    [DefaultProperty("Text")]
    public class NavMenu : WebControl,INamingContainer
    {
        #region 子项名称
        /// <summary> 
        ///设置子项集合
        /// </summary>
        private NavMenuItems _ListItems; 
        /// <summary>
        /// ParseChildren targets this property and PersistenceMode.InnerDefaultProperty writes it
        /// back as inner markup, so the designer round-trips the items through the tag body.
        /// </summary>
        [Editor(typeof(NavMenuItemEditor), typeof(UITypeEditor))]
        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        [Description("项集合")]
        public NavMenuItems ListItems
        {
            get
            {
                // Created lazily so the getter never returns null; RenderContents reads the field
                // instead and so does not force this allocation.
                if (_ListItems == null)
                {
                    _ListItems = new NavMenuItems();
                }

                return _ListItems;
            }

        }       
        #endregion

        #region 属性

        /// <summary>
        /// Unset returns the EmbeddedCss sentinel, which RegisterCSSFile replaces with the embedded
        /// resource URL; any other value, e.g. "~/css/menu.css", is used as the link href as-is.
        /// </summary>
        [Category("Behavior")]
        [Description("通过指定外部CSS文件定制控件的样式。")]  
        [UrlProperty("*.css")]
        [Editor(typeof(CssUrlEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CssFilePathConverter))]
        [DefaultValue(CssFilePathConverter.EmbeddedCss)] 
        public string CssFilePath
        {
            get
            {
                // Kept in ViewState, so a value set in code survives postbacks with the rest of
                // the control state.
                if (this.ViewState["CssFilePath"] == null)
                    return CssFilePathConverter.EmbeddedCss;
                else
                    return (string)this.ViewState["CssFilePath"];
            }
            set
            {
                this.ViewState["CssFilePath"] = value;
            }
        }
         
        /// <summary> 
        /// 设置控件高度
        /// <summary> 
        public override System.Web.UI.WebControls.Unit Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }
        /// <summary> 
        /// 设置控件宽度
        /// <summary> 
        [DefaultValue("100%")]
        public override System.Web.UI.WebControls.Unit Width
        {
            // Only the DefaultValue("100%") attribute differs from the base property; it affects
            // designer serialization, not the runtime width.
            get { return base.Width; }
            set { base.Width = value; }
        } 
        #endregion

        #region 是否启动脚本的标识
        //是否启动脚本的标识
        private bool _supportJS = true;
        #endregion
        /// <summary>
        /// Makes the outer tag a div, which receives the attributes from AddAttributesToRender.
        /// </summary>
        public NavMenu()  
            : base(HtmlTextWriterTag.Div)
        {

        }
   
        #region RenderContents:输出菜单内容
        //输出菜单内容
        protected override void RenderContents(HtmlTextWriter writer)
        {

            // Builds the whole menu markup in one buffer and writes it to the writer once at the
            // end.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("</br>");

            // The id must match the container name built in RegisterJavascript; for ClientID
            // "NavMenu1" both are "NavMenu1_Container".
            sb.Append(" <div class=\"NavMenuContainer\" id=\"" + this.ClientID + "_Container\" style=\"float:left\">" );

            // Reads the field so a control with no items renders just an empty container without
            // creating a collection.
            if (_ListItems != null)
            {

                foreach (NavMenuItem item in _ListItems)
                {

                    // Every top-level item starts with class "collapsed"; its own CssClass is
                    // applied to the heading span instead.
                    sb.Append("<div class=\"collapsed\">");
                    sb.Append(string.Format("<span class=\"{0}\">{1}</span> ", item.CssClass, item.Text));
                    // The Items getter never returns null, so this test always passes and creates
                    // an empty collection for items without subitems.
                    if (item.Items != null)
                    {

                        foreach (NavMenuSubItem subitem in item.Items)
                        {
                            sb.Append(string.Format("<a  title=\"{0}\" href=\"{1}\" target=\"{2}\" class=\"{3}\">{4}</a> "
                                , subitem.Title, subitem.NavigationURL, subitem.Target, subitem.CssClass, subitem.Text));
                        }
                    }
                    sb.Append("</div>");
                }
            }
            sb.Append("</div>");

            writer.Write(sb.ToString());
            // Any child controls render after the menu markup, inside the same outer div.
            base.RenderContents(writer);
        }
        #endregion

        #region AddAttributesToRender：给控件输出标记加属性
        //给控件输出标记加属性
        protected override   void AddAttributesToRender(HtmlTextWriter writer)
        {
            // Puts the control's CssClass on the outer div before the base adds its own
            // attributes.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
            base.AddAttributesToRender(writer);
        }
        #endregion

         #region 在加载该新OnPreRender之前加载与我们相关的脚本，样式等。
        //在加载该新OnPreRender之前加载与我们相关的脚本，样式等。
        protected override void OnPreRender(EventArgs e)
        {
            //ID，用于存放产生菜单的容器
            this.EnsureID();

            // In design mode the browser check is skipped and _supportJS keeps its initial true.
            if (!this.DesignMode)
            {
                //
                // If the browser supports ECMAScript 1.0 and the W3C DOM 1.0, enable
                // client-side scripting.
                //
                if ((this.Page.Request.Browser.EcmaScriptVersion.Major >= 1) &&
                    !(this.Page.Request.Browser.W3CDomVersion.Major < 1))
                {
                    //
                    // This already defaults to true.
                    //
                   
                }
                else
                    _supportJS = false;
            }

            // The stylesheet and both scripts are registered only when the browser check passed;
            // otherwise the markup renders with neither.
            if (_supportJS)
            {
                RegisterCSSFile(this); 
                RegisterJavascriptFile();
                RegisterJavascript();
            }
            // Registration happens before the base call, so everything is added ahead of the
            // rendering phase.
            base.OnPreRender(e);
        } 
        //注册css文件
        public bool RegisterCSSFile(NavMenu control)
        {
            //如果是DESIGN，就不注册，否则会在VS 2005里当机
            if (this.DesignMode)
                return false;

            // Reads the path from the argument control, not from this instance; the sentinel is
            // matched by exact string equality.
            string cssFile = control.CssFilePath; 
            if (cssFile == CssFilePathConverter.EmbeddedCss)
                cssFile = control.GetWebResourceCSSPath(); 
            // Needs a server-side head element on the page, because the link is added to
            // control.Page.Header.Controls.
            return control.RegisterCSSFile(control.Page.Header, cssFile);
        }
        // 获取内置的CSS资源
        private string GetWebResourceCSSPath()
        {
            // The resource name must match a resource embedded in the assembly and declared with
            // WebResourceAttribute for the URL to resolve.
            return this.Page.ClientScript.GetWebResourceUrl(typeof(NavMenu), "NavMenu.CSS.NavMenu.css");
        }
        //注册css文件
        private bool RegisterCSSFile(System.Web.UI.HtmlControls.HtmlHead head, string cssFile)
        {
            // Scans existing head links so several menus on one page sharing the same CSS path add
            // only one link.
            bool exist = false;
            foreach (System.Web.UI.Control control in head.Controls)
            {
                System.Web.UI.HtmlControls.HtmlLink link = control as System.Web.UI.HtmlControls.HtmlLink;
                if (link != null)
                {
                    if (link.Href == cssFile)
                    {
                        exist = true;
                        break;
                    }
                }
            }
            // Returns true both when a matching link already existed and when one is added here.
            if (!exist)
            {
                System.Web.UI.HtmlControls.HtmlLink cssLink = new System.Web.UI.HtmlControls.HtmlLink();
                cssLink.Href = cssFile;
                cssLink.Attributes["type"] = "text/css";
                cssLink.Attributes["rel"] = "Stylesheet";
                cssLink.Attributes["rev"] = "Stylesheet";
                head.Controls.Add(cssLink);   
                exist = true;
            }

            return exist;
        }
        //注册 Javascript资源
        public void RegisterJavascriptFile()
        {
            // The ClientScriptManager registers a resource once per type and name, so multiple
            // menus emit one script tag.
            this.Page.ClientScript.RegisterClientScriptResource(
                        typeof(NavMenu),
                        "NavMenu.Javascript.NavMenu.js"
                    );

        }
        //注册脚本
        public void RegisterJavascript()
        {
            // Used both as a script variable name and as the element id, so it must match the id
            // written in RenderContents.
            string container = this.ClientID + "_Container";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("\n");
            sb.Append("\n\t");
            sb.Append("var " + container + ", " + container + "_onload = window.onload;");
            sb.Append("\n\t");
            // Saves the previous window.onload and calls it first, so each menu instance chains
            // onto the last and all of them get initialized.
            sb.Append("window.onload = function() { if (" + container + "_onload) " + container + "_onload(); " + container + " = new NavMenu(\"" + container + "\");");
            sb.Append(container + ".init();}\n\t");
            sb.Append("\n");

            // Keyed by the container name, so each instance registers its own startup script; true
            // wraps it in script tags.
            this.Page.ClientScript.RegisterStartupScript(
                  typeof(NavMenu),
                  container,
                  sb.ToString(), true
                );
             
        }
        #endregion
    }

    /// <summary>
    /// Lets the property grid treat a NavMenuSubItem as expandable and show it as a string.
    /// </summary>
    public class NavMenuSubItemConverter : ExpandableObjectConverter
    {
        #region CanConvertFrom
        //将字符串转换为 NavMenuSubItem 类型，请调用 CanConvertFrom
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }
        #endregion

        #region CanConvertTo
        //把 NavMenuSubItem 转换为字符串，请调用 CanConvertTo 
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
        #endregion

        #region ConvertFrom
        //将字符串转换为 NavMenuSubItem 类型，调用 ConvertFrom
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Null and "" both produce a new empty NavMenuSubItem.
            if (value == null)
            {
                return new NavMenuSubItem();
            }
            if (value is string)
            {
                string s = (string)value;
                if (s.Length == 0)
                {
                    return new NavMenuSubItem();
                }
                // Any non-empty string yields the literal text "NavMenuSubItem", not a parsed
                // item.
                return "NavMenuSubItem";
            }
            return base.ConvertFrom(context, culture, value);
        }
        #endregion

        #region ConvertTo
        //把 NavMenuSubItem 类型转换为字符串，请调用 ConvertTo
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // A non-null value of another type throws before the destination type is checked,
            // whatever the destination.
            if (value != null)
            {
                if (!(value is NavMenuSubItem))
                {
                    throw new ArgumentException("Invalid NavMenuSubItem", "value");
                }
            }
            // Null becomes "", and any item is shown as the fixed text "NavMenuSubItem" whatever
            // its fields hold.
            if (destinationType == typeof(string))
            {
                if (value == null)
                {
                    return string.Empty;
                }
                return "NavMenuSubItem";
            } 
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }

    #region 将NavMenuSubItem集合类序列化
    /// <summary>
    /// 将NavMenuSubItem集合类序列化.
    /// </summary>
    public class NavMenuSubItems
      : System.Collections.CollectionBase
    {
        private System.Collections.ArrayList _itemArrayList;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public NavMenuSubItems()
        {
            _itemArrayList = new ArrayList();
        }
        #endregion
        #region 添加
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="_item"></param>
        public void Add(NavMenuSubItem _item)
        {
            // List is the CollectionBase IList view, so items are stored in the base class's inner
            // list.
            List.Add(_item);
        }
        #endregion
        #region 移去
        /// <summary>
        /// 移去
        /// </summary>
        /// <param name="_item"></param>
        public void Remove(NavMenuSubItem _item)
        {
            // CollectionBase throws ArgumentException when the item is not in the collection.
            List.Remove(_item);
        }
        #endregion
        #region Count
        /// <summary>
        /// Count
        /// </summary>
        public int Count
        {
            get
            {
                // Reports the same count as the inherited CollectionBase.Count.
                return List.Count;
            }
        }
        #endregion
        #region 索引
        /// <summary>
        /// 索引
        /// </summary>
        public NavMenuSubItem this[int index]
        {
            get
            {
                // Read-only indexer; an out-of-range index throws from the inner list, and the
                // cast assumes every stored entry is a NavMenuSubItem.
                return (NavMenuSubItem)List[index];
            }
        }
        #endregion
    }
    #endregion
}
