using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using ControlLibrary;
using DesignPanel.Service;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DesignPanel.Tests
{
    /// <summary>
    /// A FormDesigner on a new Form with a ToolBoxCtrl handed to its toolbox service, joined as a
    /// caller joins them.
    /// </summary>
    public sealed class Designed : IDisposable
    {
        public readonly FormDesigner Designer = new FormDesigner();
        public readonly ToolBoxCtrl Toolbox = new ToolBoxCtrl();
        public readonly ControlListService Service;

        public Designed()
        {
            Designer.InitSerface(FormDesigner.DesignType.Form);
            Service = (ControlListService)Surface.GetDesignService(typeof(IToolboxService));
            Service.Toolbox = Toolbox;
        }

        public DesignSurfaceEx Surface
        {
            get { return Designer.Surface; }
        }

        /// <summary>
        /// Picks a tool and places it as a pick and a click on the design do.
        /// </summary>
        public Control Place(Type type)
        {
            ToolboxItem item = new ToolboxItem(type);
            Service.AddToolboxItem(item);
            Service.SetSelectedToolboxItem(item);
            IToolboxUser root = (IToolboxUser)Surface.Host.GetDesigner(Surface.Host.RootComponent);
            root.ToolPicked(Service.GetSelectedToolboxItem());
            return Surface.RootComponent.Controls[Surface.RootComponent.Controls.Count - 1];
        }

        public void Dispose()
        {
            Surface.Dispose();
            Designer.Dispose();
            Toolbox.Dispose();
        }
    }
}
