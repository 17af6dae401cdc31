/*
 * Implements the designer's toolbox service on top of a ToolBoxCtrl assigned through the Toolbox
 * property. Categories and creator callbacks are ignored: each category or host overload forwards
 * to the plain version, and the creator and linked-item methods do nothing. Items travel between
 * toolbox and designer as a DataObject holding the item under the ToolboxItem type:
 * SerializeToolboxItem wraps, DeserializeToolboxItem unwraps and IsToolboxItem tests. The entry
 * whose DisplayName equals the toolbox's PointerName counts as no selection, and
 * SelectedToolboxItemUsed moves the selection back to Toolbox.Pointer after a tool has been
 * placed.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Collections;
using System.Windows.Forms;
using ControlLibrary;


namespace DesignPanel.Service
{
    public class ControlListService : IToolboxService
    {
        /// <summary>
        /// Backs the Toolbox property; some methods read the field and others the property, but
        /// both give the same value.
        /// </summary>
        private ToolBoxCtrl m_theListBox = null;

        /// <summary>
        /// Until Toolbox is assigned, adds, selection changes, removals and refreshes do nothing, and
        /// the item and selection getters return null.
        /// </summary>
        public ControlListService()
        {
            m_theListBox = null;
        }

        public ToolBoxCtrl Toolbox
        {
            get { return m_theListBox; }
            set { m_theListBox = value; }
        }

        #region IToolboxService Members

        public void AddCreator(ToolboxItemCreatorCallback creator, string format, IDesignerHost host)
        {
            
        }

        public void AddCreator(ToolboxItemCreatorCallback creator, string format)
        {
            
        }

        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, IDesignerHost host)
        {
            
        }

        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, IDesignerHost host)
        {
            
        }

        /// <summary>
        /// The category is ignored; the item is added to the single flat list.
        /// </summary>
        public void AddToolboxItem(ToolboxItem toolboxItem, string category)
        {
            AddToolboxItem(toolboxItem);
        }

        public void AddToolboxItem(ToolboxItem toolboxItem)
        {
            if (null == m_theListBox)
            {
                return;
            }
            
            Toolbox.Items.Add(toolboxItem);
        }

        /// <summary>
        /// Without category support this returns null, not an empty collection.
        /// </summary>
        public CategoryNameCollection CategoryNames
        {
            get { return null; }
        }

        public ToolboxItem DeserializeToolboxItem(object serializedObject, IDesignerHost host)
        {
            return DeserializeToolboxItem(serializedObject);
        }

        public ToolboxItem DeserializeToolboxItem(object serializedObject)
        {
            // Expects a DataObject as built by SerializeToolboxItem; any other object fails the
            // cast, and a DataObject without a ToolboxItem entry yields null.
            return (ToolboxItem)((DataObject)serializedObject).GetData(typeof(ToolboxItem));
        }

        public ToolboxItem GetSelectedToolboxItem(IDesignerHost host)
        {
            return GetSelectedToolboxItem();
        }

        public ToolboxItem GetSelectedToolboxItem()
        {
            if (Toolbox == null || null == Toolbox.SelectedItem)
            {
                return null;
            }
            
            ToolboxItem item = Toolbox.SelectedItem;
            // With the pointer selected, null is returned so the designer treats a click as
            // selecting components rather than creating one.
            if (item.DisplayName == Toolbox.PointerName)
            {
                return null;
            }

            return item;
        }

        public ToolboxItemCollection GetToolboxItems(string category, IDesignerHost host)
        {
            return GetToolboxItems();
        }

        public ToolboxItemCollection GetToolboxItems(string category)
        {
            return GetToolboxItems();
        }

        public ToolboxItemCollection GetToolboxItems(IDesignerHost host)
        {
            return GetToolboxItems();
        }

        /// <summary>
        /// Returns null rather than an empty collection when no toolbox is assigned.
        /// </summary>
        public ToolboxItemCollection GetToolboxItems()
        {
            if (null == Toolbox)
            {
                return null;
            }
            
            // The items are copied into an array, so the returned collection does not change when
            // the toolbox list changes later.
            ToolboxItem[] items = new ToolboxItem[Toolbox.Items.Count];
            Toolbox.Items.CopyTo(items, 0);
            return new ToolboxItemCollection(items);
        }

        public bool IsSupported(object serializedObject, ICollection filterAttributes)
        {
            // Every object is reported as supported, whatever the filter attributes or host.
            return true;
        }

        public bool IsSupported(object serializedObject, IDesignerHost host)
        {
            return true;
        }

        public bool IsToolboxItem(object serializedObject, IDesignerHost host)
        {
            return IsToolboxItem(serializedObject);
        }

        public bool IsToolboxItem(object serializedObject)
        {
            // Relies on DeserializeToolboxItem, so a DataObject without an item gives false, and a
            // non-DataObject fails there rather than returning false.
            if (DeserializeToolboxItem(serializedObject) != null)
                return true;

            return false;
        }

        public void Refresh()
        {
            if (null == Toolbox)
            {
                return;
            }

            Toolbox.Refresh();
        }

        public void RemoveCreator(string format, IDesignerHost host)
        {
            
        }

        public void RemoveCreator(string format)
        {
            
        }

        public void RemoveToolboxItem(ToolboxItem toolboxItem, string category)
        {
            RemoveToolboxItem(toolboxItem);
        }

        public void RemoveToolboxItem(ToolboxItem toolboxItem)
        {
            if (null == Toolbox)
                return;

            // The selection is cleared first so it never refers to the removed item.
            Toolbox.SelectedItem = null;
            Toolbox.Items.Remove(toolboxItem);
        }

        public string SelectedCategory
        {
            // The getter always returns null and the setter discards the value.
            get { return null; }
            set { }
        }

        public void SelectedToolboxItemUsed()
        {
            if (null == Toolbox)
            {
                return;
            }
            
            // Returning to the pointer means the next click on the surface selects instead of
            // creating another copy of the same tool.
            Toolbox.SelectedItem = Toolbox.Pointer;
        }

        public object SerializeToolboxItem(ToolboxItem toolboxItem)
        {
            DataObject obj = new DataObject();
            obj.SetData(typeof(ToolboxItem), toolboxItem);
            return obj;
        }

        /// <summary>
        /// Sets a crosshair cursor and returns true only when a real tool is selected; false for no
        /// selection or the pointer lets the designer show its own cursor.
        /// </summary>
        public bool SetCursor()
        {
            if (Toolbox == null || null == Toolbox.SelectedItem)
            {
                return false;
            }

            ToolboxItem item = Toolbox.SelectedItem;
            if (item.DisplayName == Toolbox.PointerName)
            {
                return false;
            }
            
            if (null != Toolbox.SelectedItem)
            {
                Cursor.Current = Cursors.Cross;
                return true;
            }

            return false;
        }

        public void SetSelectedToolboxItem(ToolboxItem toolboxItem)
        {
            if (null == m_theListBox)
            {
                return;
            }
            
            // The item is passed to the control as given, including null.
            m_theListBox.SelectedItem = toolboxItem;
        }

        #endregion
    }
}
