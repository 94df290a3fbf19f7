/*
 * Provides design-time support for NavMenu: a designer whose smart tag exposes CssFilePath and
 * ListItems, a URL editor filtered to CSS files, the NavMenuItems collection, a NavMenuItem type
 * converter, and a string converter offering the EmbeddedCss sentinel in a drop-down. Smart-tag
 * edits go through TypeDescriptor property descriptors and then refresh the design-time HTML.
 * CssFilePathConverter.EmbeddedCss is the shared sentinel that NavMenu uses as its default path
 * and replaces with the embedded stylesheet URL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.Design;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace VelroRel.NavMenu
{
    public class NavMenuDesigner : ControlDesigner
    {
        #region 代码设计部分

        //access the DesignerActionListCollection and add your own lists of actions
        //and action items.
        private DesignerActionListCollection _actionLists;

        /// <summary>
        /// Renders the control through the base designer; in design mode NavMenu skips adding the
        /// stylesheet link.
        /// </summary>
        public override string GetDesignTimeHtml()
        {
          
            return base.GetDesignTimeHtml();
        }

        /// <summary>
        /// Returning true lets the design surface resize the control, which writes Width and
        /// Height.
        /// </summary>
        public override bool AllowResize
        {
            get
            {
                return true;
            }
        }
        //表明想对这个控件做些什么操作
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built once and cached; base lists come first, then the NavMenu smart-tag list.
                if (_actionLists == null)
                {
                    // create CustomDesignerActionListCollection object that holds your list of DesignerActionList objects.
                    _actionLists = new DesignerActionListCollection();

                    //Add the ActionLists from the base class. This list will include your smart tag properties and methods.
                    _actionLists.AddRange(base.ActionLists);

                    //Add the DesignerActionList
                    _actionLists.Add(new NavMenuActionList(this));

                }
                return _actionLists;
            }
        }
        #endregion

    }

    /// <summary>
    /// 应用智能标签
    /// </summary>
    internal class NavMenuActionList : DesignerActionList
    {
        private NavMenuDesigner _designer;
        /// <summary>
        /// Binds the action list to the NavMenu component being designed, which the property
        /// wrappers below cast back to NavMenu.
        /// </summary>
        public NavMenuActionList(NavMenuDesigner designer)
            : base(designer.Component)
        {
            _designer = designer;
        }
        //标签
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // Property item names must match public properties of this class, since the smart tag
            // resolves them by name; the text item takes display name then category.
            DesignerActionItemCollection items = new DesignerActionItemCollection();
            items.Add(new DesignerActionTextItem("查看选择面板", "ShowPanel"));
            items.Add(new DesignerActionPropertyItem("CssFilePath", "Css文件路径：", "NavMenu"));

            items.Add(new DesignerActionPropertyItem("ListItems", "ListItems：", "NavMenu"));

            return items;
        }

        #region 自定义属性
        /// <summary>
        /// 自定义属性
        /// </summary>
      
        [Editor(typeof(CssUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string CssFilePath
        {
            get
            {
                // Reads straight from the component, so the smart tag shows the same value as the
                // property grid, including the sentinel when unset.
                return ((NavMenu)Component).CssFilePath;
            }
            set
            {
                // Setting through the property descriptor rather than directly lets the designer
                // record the change and persist it to markup.
                TypeDescriptor.GetProperties(Component)["CssFilePath"].SetValue(Component, value);
                // Re-renders the design surface so the new value shows at once.
                _designer.UpdateDesignTimeHtml();
            }
        }

        public NavMenuItems  ListItems
        {
            get
            {
                // Returns the live collection, so edits made through the collection editor change
                // the control's items in place.
                return ((NavMenu)Component).ListItems;
            }
            set
            {
                TypeDescriptor.GetProperties(Component)["ListItems"].SetValue(Component, value);
                _designer.UpdateDesignTimeHtml();
            }
        }
        #endregion
    }

    #region Url类型编辑器
    /// <summary>
    /// Url编辑器
    /// </summary>
    public class CssUrlEditor : System.Web.UI.Design.UrlEditor
    {
        // Override the Caption property and return the caption 
        // text required for the url editor.
        protected override string Caption
        {
            get
            {
                return "请选择NavMenu的CSS文件";   // return the custom caption text.
            }
        }

        // Override the Filter property and return the filter expression.
        // The expression must be of the format:
        // <filter description>|<file extension list>|<filter description>|<file extension list>
        protected override string Filter
        {
            get
            {
                // Pairs of description and pattern separated by '|': CSS files first, then all
                // files.
                return "CSS文件(*.css)|*.css|所有文件(*.*)|*.*"; // return the custom filter expression.
            }
        }
    }
    #endregion

    #region 将NavMenuItem集合类序列化
    /// <summary>
    /// 将NavMenuItem集合类序列化.
    /// </summary>
    public class NavMenuItems
      : System.Collections.CollectionBase
    {
        private System.Collections.ArrayList _itemArrayList;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public NavMenuItems()
        {
            _itemArrayList = new ArrayList();
        }
        #endregion
        #region 添加
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="_item"></param>
        public void Add(NavMenuItem _item)
        {
            // Stores into the CollectionBase inner list through its IList view.
            List.Add(_item);
        }
        #endregion
        #region 移去
        /// <summary>
        /// 移去
        /// </summary>
        /// <param name="_item"></param>
        public void Remove(NavMenuItem _item)
        {
            // CollectionBase throws ArgumentException when the item is not present.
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
                return List.Count;
            }
        }
        #endregion
        #region 索引
        /// <summary>
        /// 索引
        /// </summary>
        public NavMenuItem this[int index]
        {
            get
            {
                // Read-only indexer; an index outside 0 to Count-1 throws from the inner list.
                return (NavMenuItem)List[index];
            }
        }
        #endregion
    }
    #endregion


    #region NavMenuItem类型转换器
    /// <summary>
    /// Mirrors NavMenuSubItemConverter for top-level items: expandable in the property grid and
    /// shown as a fixed string.
    /// </summary>
    public class NavMenuItemConverter : ExpandableObjectConverter
    {

        #region CanConvertFrom
        //将字符串转换为 NavMenuItem 类型，请调用 CanConvertFrom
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
        //把 NavMenuItem 转换为字符串，请调用 CanConvertTo 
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
        //将字符串转换为 NavMenuItem 类型，调用 ConvertFrom
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Null and "" both produce a new empty NavMenuItem.
            if (value == null)
            {
                return new NavMenuItem();
            }
            if (value is string)
            {
                string s = (string)value;
                if (s.Length == 0)
                {
                    return new NavMenuItem();
                }
                // Any non-empty string yields the literal text "NavMenuItem", not a parsed item.
                return "NavMenuItem";
            }
            return base.ConvertFrom(context, culture, value);
        }
        #endregion

        #region ConvertTo
        //把 NavMenuItem 类型转换为字符串，请调用 ConvertTo
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // A non-null value of another type throws ArgumentException before the destination
            // type is checked.
            if (value != null)
            {
                if (!(value is NavMenuItem))
                {
                    throw new ArgumentException("Invalid NavMenuItem", "value");
                }
            }
            // Null becomes "", and any item is shown as "NavMenuItem" regardless of its Text.
            if (destinationType == typeof(string))
            {
                if (value == null)
                {
                    return string.Empty;
                }
                return "NavMenuItem";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion

    }
    #endregion NavMenuItem类型转换器 

    #region css类型转换器

    /// <summary>
    /// Supported but non-exclusive standard values give a drop-down that still accepts typed text.
    /// </summary>
    public class BaseConverter : StringConverter
    {

        #region 选取值
        //下拉列表为true,文本框为flase
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        #endregion

        #region 设为文本
        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            //可进行文本编辑
            return false;
        }
        #endregion
    }

    #region CSS路径类型转换器
    public class CssFilePathConverter : BaseConverter
    {
        /// <summary>
        /// Used as CssFilePath's DefaultValue and ViewState fallback, and matched by exact string
        /// in NavMenu.RegisterCSSFile, so changing it changes which stored paths mean "use the
        /// embedded stylesheet".
        /// </summary>
        public const string EmbeddedCss = "内建CSS样式文件";
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Offers the sentinel as the only drop-down choice; any real path has to be typed or
            // picked through CssUrlEditor.
            string[] cssList = new string[] { EmbeddedCss };
            return new TypeConverter.StandardValuesCollection(cssList);
        }
    }
    #endregion
    #endregion
}
