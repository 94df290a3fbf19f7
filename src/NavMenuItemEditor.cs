/*
 * Design-time collection editor for NavMenu.ListItems: each added entry is a new NavMenuItem, and
 * only one entry can be selected at a time.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace VelroRel.NavMenu
{
    public class NavMenuItemEditor : CollectionEditor
    {
        public NavMenuItemEditor(Type type)
            : base(type)
        {
        }
        protected override bool CanSelectMultipleInstances()
        {
            return false;
        }
        protected override Type CreateCollectionItemType()
        {
            return typeof(NavMenuItem);
        }
    }
}
