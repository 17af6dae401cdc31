using System.Drawing.Design;
using System.Windows.Forms;

namespace ControlLibrary
{
    /// <summary>
    /// List of ToolboxItems for the user to pick from. The pointer entry stands first in the list
    /// and stands for no tool.
    /// </summary>
    public class ToolBoxCtrl : ListBox
    {
        #region Member Variable
        private ToolboxItem m_thePointer = null;
        #endregion

        public ToolBoxCtrl()
        {
            m_thePointer = new ToolboxItem();
            m_thePointer.DisplayName = PointerName;
            Items.Add(m_thePointer);
            SelectedItem = m_thePointer;
        }

        /// <summary>
        /// The entry that stands for no tool.
        /// </summary>
        public ToolboxItem Pointer
        {
            get { return m_thePointer; }
        }

        public string PointerName
        {
            get { return "Pointer"; }
        }

        /// <summary>
        /// The picked item; null when nothing is picked.
        /// </summary>
        public new ToolboxItem SelectedItem
        {
            get { return base.SelectedItem as ToolboxItem; }
            set { base.SelectedItem = value; }
        }
    }
}
