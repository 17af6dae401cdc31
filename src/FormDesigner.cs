using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;

namespace DesignPanel
{
    [ToolboxBitmap(typeof(UserControl))]
    public class FormDesigner : UserControl
    {
        #region Nested Type
        public enum DesignType
        {
            Form,
            Control
        }
        #endregion

        private DesignSurfaceEx m_theDesignSurface = null;

        private System.ComponentModel.IContainer components = null;
   
        public FormDesigner()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates a new surface every time it is called, disposing the previous one with its view,
        /// and loads a Form or a UserControl as the root component. Any unknown type leaves the
        /// surface created but not loaded.
        /// </summary>
        public void InitSerface(DesignType type)
        {
            #region Create Surface
            if (null != m_theDesignSurface)
            {
                m_theDesignSurface.Dispose();
            }
            m_theDesignSurface = new DesignSurfaceEx();

            switch (type)
            {
                case DesignType.Form:
                    m_theDesignSurface.BeginLoad(typeof(Form));
                    break;
                case DesignType.Control:
                    m_theDesignSurface.BeginLoad(typeof(UserControl));
                    break;
                default:
                    return;
            }
            
            // The view exists only once BeginLoad has produced a root component, so it is checked
            // before being hosted.
            if (m_theDesignSurface.DesignContainer != null)
            {
                //Add design Container to this control, for place design area
                m_theDesignSurface.DesignContainer.Dock = DockStyle.Fill;
                // Docking it to fill makes the design area resize together with this control.
                this.Controls.Add(m_theDesignSurface.DesignContainer);
            }
            #endregion
        }

        /// <summary>
        /// Returns null until InitSerface has been called.
        /// </summary>
        public DesignSurfaceEx Surface
        {
            get { return m_theDesignSurface; }
        }

		protected override void Dispose(bool disposing)
		{
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (m_theDesignSurface != null))
            {
                m_theDesignSurface.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
