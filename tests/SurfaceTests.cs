/*
 * Checks that InitSerface loads the chosen root type and docks the design view into the designer.
 * It checks that DesignSurfaceEx raises its add, rename, change, remove and selection events with
 * the surface itself as sender. It also checks that GetDesignService reaches both the surface's
 * own services and one added through AddService.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using Xunit;

namespace DesignPanel.Tests
{
    public class SurfaceTests
    {
        /// <summary>
        /// DesignType.Form yields a Form root and DesignType.Control a UserControl root.
        /// </summary>
        [Theory]
        [InlineData(FormDesigner.DesignType.Form, typeof(Form))]
        [InlineData(FormDesigner.DesignType.Control, typeof(UserControl))]
        public void InitSerfaceLoadsRootAndDocksView(FormDesigner.DesignType type, Type rootType)
        {
            using (FormDesigner designer = new FormDesigner())
            {
                designer.InitSerface(type);
                DesignSurfaceEx surface = designer.Surface;
                try
                {
                    Assert.IsType(rootType, surface.RootComponent);
                    Assert.Same(surface.RootComponent, surface.Host.RootComponent);
                    Assert.Same(designer, surface.DesignContainer.Parent);
                    Assert.Equal(DockStyle.Fill, surface.DesignContainer.Dock);
                    // Right after loading, the root is the primary selection.
                    Assert.Same(surface.RootComponent, surface.Selections.PrimarySelection);
                }
                finally
                {
                    // The surface is disposed on its own, as Designed.Dispose also does, and in
                    // finally so that a failed assertion still releases it.
                    surface.Dispose();
                }
            }
        }

        [Fact]
        public void ChangesAreRaisedWithSurfaceAsSender()
        {
            using (Designed designed = new Designed())
            {
                DesignSurfaceEx surface = designed.Surface;
                // A sorted set makes the check ignore the order in which events fire and any
                // repeats. Placing the button and clearing the selection may each raise selection
                // changes, but they collapse into one entry.
                SortedSet<string> raised = new SortedSet<string>();
                surface.OnComponentAdded += (s, e) => raised.Add("added " + (s == surface));
                surface.OnComponentRename += (s, e) => raised.Add("rename " + (s == surface));
                surface.OnComponentChanged += (s, e) => raised.Add("changed " + (s == surface));
                surface.OnComponentRemoved += (s, e) => raised.Add("removed " + (s == surface));
                surface.OnSelectionChanged += (s, e) => raised.Add("selection " + (s == surface));

                Control button = designed.Place(typeof(Button));
                button.Site.Name = "theButton";
                // Setting Text through its property descriptor goes through the component change
                // service, which is what raises OnComponentChanged; assigning button.Text directly
                // would not.
                TypeDescriptor.GetProperties(button)["Text"].SetValue(button, "OK");
                surface.Selections.SetSelectedComponents(null);
                surface.Host.DestroyComponent(button);

                // Every entry ends in True, so each event's sender was the surface, not the
                // underlying host.
                Assert.Equal(new[] { "added True", "changed True", "removed True", "rename True", "selection True" }, raised);
            }
        }

        [Fact]
        public void OwnAndAddedServicesAreReached()
        {
            using (Designed designed = new Designed())
            {
                DesignSurfaceEx surface = designed.Surface;
                IToolboxUser added = (IToolboxUser)surface.Host.GetDesigner(surface.RootComponent);
                // The root designer is registered under IToolboxUser so that the lookup can be
                // checked for the same instance.
                surface.AddService(typeof(IToolboxUser), added);

                Assert.Same(added, surface.GetDesignService(typeof(IToolboxUser)));
                Assert.Same(designed.Service, surface.GetDesignService(typeof(IToolboxService)));
                Assert.IsType<DesignPanel.Service.MenuService>(surface.GetDesignService(typeof(IMenuCommandService)));
                Assert.Same(surface.Host, surface.GetDesignService(typeof(IDesignerHost)));
            }
        }
    }
}
