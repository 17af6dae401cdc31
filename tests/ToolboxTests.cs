/*
 * Checks ControlListService both with a ToolBoxCtrl attached and with none. With a list attached,
 * items are kept in order after the pointer entry, and listings are snapshots. The pointer counts
 * as no tool, and placing a tool returns the list to the pointer. Without a list, nothing is kept.
 * Serialized items round-trip as data objects.
 */
using System.ComponentModel.Design;
using System.Linq;
using System.Drawing.Design;
using System.Windows.Forms;
using DesignPanel.Service;
using Xunit;

namespace DesignPanel.Tests
{
    public class ToolboxTests
    {
        [Fact]
        public void ToolsAreAddedListedAsSnapshotAndRemoved()
        {
            using (Designed designed = new Designed())
            {
                ToolboxItem button = new ToolboxItem(typeof(Button));
                ToolboxItem label = new ToolboxItem(typeof(Label));
                designed.Service.AddToolboxItem(button);
                // An item added under a category still appears in plain insertion order in
                // GetToolboxItems.
                designed.Service.AddToolboxItem(label, "Common");
                ToolboxItemCollection before = designed.Service.GetToolboxItems();

                designed.Service.SetSelectedToolboxItem(label);
                designed.Service.RemoveToolboxItem(button);

                // The listing taken before the removal still holds the button, so GetToolboxItems
                // returns a copy rather than a live view. The pointer entry always leads.
                Assert.Equal(new[] { designed.Toolbox.Pointer, button, label }, before.Cast<ToolboxItem>());
                Assert.Equal(new[] { designed.Toolbox.Pointer, label }, designed.Service.GetToolboxItems().Cast<ToolboxItem>());
                // The test expects the list to have no selection after the removal, even though
                // the label was selected just before.
                Assert.Null(designed.Toolbox.SelectedItem);
            }
        }

        [Fact]
        public void WithoutToolboxNothingIsKept()
        {
            // A surface with no toolbox set: every call below is accepted, but reads return null
            // and SetCursor returns false.
            using (DesignSurfaceEx surface = new DesignSurfaceEx())
            {
                IToolboxService service = (IToolboxService)surface.GetDesignService(typeof(IToolboxService));
                ToolboxItem button = new ToolboxItem(typeof(Button));
                service.AddToolboxItem(button);
                service.SetSelectedToolboxItem(button);
                service.RemoveToolboxItem(button);

                Assert.Null(service.GetToolboxItems());
                Assert.Null(service.GetSelectedToolboxItem());
                Assert.False(service.SetCursor());
            }
        }

        [Fact]
        public void PointerCountsAsNoTool()
        {
            using (Designed designed = new Designed())
            {
                ToolboxItem button = new ToolboxItem(typeof(Button));
                designed.Service.AddToolboxItem(button);

                // Selecting the pointer entry reads back as null, and SetCursor reports false, so
                // no placement cursor is set.
                designed.Service.SetSelectedToolboxItem(designed.Toolbox.Pointer);
                Assert.Null(designed.Service.GetSelectedToolboxItem());
                Assert.False(designed.Service.SetCursor());

                designed.Service.SetSelectedToolboxItem(button);
                Assert.Same(button, designed.Service.GetSelectedToolboxItem());
                // With a real tool selected, SetCursor returns true.
                Assert.True(designed.Service.SetCursor());
            }
        }

        [Fact]
        public void PlacedToolLandsOnRootAndToolboxGoesBackToPointer()
        {
            using (Designed designed = new Designed())
            {
                Control placed = designed.Place(typeof(Button));

                Assert.IsType<Button>(placed);
                Assert.Contains(placed, designed.Surface.Host.Container.Components.Cast<object>());
                // After a tool is placed, the list returns to the pointer entry, so a second click
                // does not place another control.
                Assert.Same(designed.Toolbox.Pointer, designed.Toolbox.SelectedItem);
            }
        }

        [Fact]
        public void ToolboxItemTravelsAsData()
        {
            using (DesignSurfaceEx surface = new DesignSurfaceEx())
            {
                IToolboxService service = (IToolboxService)surface.GetDesignService(typeof(IToolboxService));
                ToolboxItem button = new ToolboxItem(typeof(Button));
                // Serializing wraps the item in a data object.
                object data = service.SerializeToolboxItem(button);

                // Deserializing returns the very same instance, not a copy.
                Assert.Same(button, service.DeserializeToolboxItem(data));
                Assert.True(service.IsToolboxItem(data));
                // An empty data object carries no toolbox item.
                Assert.False(service.IsToolboxItem(new DataObject()));
            }
        }
    }
}
