/*
 * Builds a window in which a form designer fills the space beside a tool list docked on the left.
 * It hands the list to the surface's toolbox service and fills it with four control types. A
 * context menu routes Cut, Copy, Paste and Delete to the surface's command invocation. The surface
 * is disposed once the message loop ends.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using ControlLibrary;
using DesignPanel;
using DesignPanel.Service;

namespace DesignPanel.Example
{
    /// <summary>
    /// Hosts a FormDesigner beside a ToolBoxCtrl: pick a tool, then click on the designed form.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();

            Form theMainForm = new Form();
            theMainForm.Text = "DesignPanel";
            theMainForm.Size = new Size(800, 600);

            FormDesigner theDesigner = new FormDesigner();
            theDesigner.Dock = DockStyle.Fill;
            ToolBoxCtrl theToolbox = new ToolBoxCtrl();
            theToolbox.Dock = DockStyle.Left;
            // The fill-docked designer is added before the left-docked toolbox so that the toolbox
            // takes its strip first and the designer fills what is left; swapping the two lines
            // would let the designer cover the toolbox.
            theMainForm.Controls.Add(theDesigner);
            theMainForm.Controls.Add(theToolbox);

            // The surface, and the services reached through it, are only read after this call has
            // loaded a Form as the root.
            theDesigner.InitSerface(FormDesigner.DesignType.Form);
            DesignSurfaceEx theSurface = theDesigner.Surface;

            ControlListService theService = (ControlListService)theSurface.GetDesignService(typeof(IToolboxService));
            // Until a toolbox is set, the service keeps no items, so this must come before the
            // items are added.
            theService.Toolbox = theToolbox;
            foreach (Type type in new Type[] { typeof(Button), typeof(Label), typeof(TextBox), typeof(CheckBox) })
            {
                theService.AddToolboxItem(new ToolboxItem(type));
            }

            ContextMenuStrip theMenu = new ContextMenuStrip();
            AddCommand(theMenu, theSurface, "Cut", StandardCommands.Cut);
            AddCommand(theMenu, theSurface, "Copy", StandardCommands.Copy);
            AddCommand(theMenu, theSurface, "Paste", StandardCommands.Paste);
            AddCommand(theMenu, theSurface, "Delete", StandardCommands.Delete);
            // The point arrives in client coordinates of the design view, which is why the menu is
            // shown relative to DesignContainer.
            theSurface.OnContextMenu += delegate(Point ptClient)
            {
                theMenu.Show(theSurface.DesignContainer, ptClient);
            };

            Application.Run(theMainForm);
            // This only runs after the main form closes and Application.Run returns.
            theSurface.Dispose();
        }

        static void AddCommand(ContextMenuStrip menu, DesignSurfaceEx surface, string text, CommandID id)
        {
            menu.Items.Add(text, null, delegate { surface.CommandInvoke(id); });
        }
    }
}
