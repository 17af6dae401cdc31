/*
 * Checks how the surface handles menu commands. Delete sent through CommandInvoke removes the
 * selected control. A command added to the menu service can be run by GlobalInvoke. A context-menu
 * request given in screen coordinates reaches OnContextMenu as a point in the design view's client
 * coordinates.
 */
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DesignPanel.Service;
using Xunit;

namespace DesignPanel.Tests
{
    public class MenuTests
    {
        [Fact]
        public void DeleteRemovesSelectedComponent()
        {
            using (Designed designed = new Designed())
            {
                Control button = designed.Place(typeof(Button));
                // Delete acts on the selection, so the placed button is selected first.
                designed.Surface.Selections.SetSelectedComponents(new object[] { button });

                designed.Surface.CommandInvoke(StandardCommands.Delete);

                Assert.Empty(designed.Surface.RootComponent.Controls);
                // A null Site shows the button left the design container, not only the root's
                // Controls.
                Assert.Null(button.Site);
            }
        }

        [Fact]
        public void AddedCommandRunsThroughGlobalInvoke()
        {
            using (Designed designed = new Designed())
            {
                MenuService menu = (MenuService)designed.Surface.GetDesignService(typeof(IMenuCommandService));
                int runs = 0;
                // The number is arbitrary. Only the pair of guid and ID identifies the command.
                CommandID id = new CommandID(StandardCommands.VerbFirst.Guid, 4711);
                menu.AddCommand(new MenuCommand((s, e) => runs++, id));

                Assert.True(menu.GlobalInvoke(id));
                Assert.Equal(1, runs);
                // The same guid with a different number finds no command, so GlobalInvoke returns
                // false rather than throwing.
                Assert.False(menu.GlobalInvoke(new CommandID(id.Guid, 4712)));
            }
        }

        [Fact]
        public void ContextMenuPointIsInViewClientCoordinates()
        {
            using (Form host = new Form())
            using (Designed designed = new Designed())
            {
                host.StartPosition = FormStartPosition.Manual;
                host.Location = new Point(200, 150);
                host.Controls.Add(designed.Designer);
                // The host is shown so that the view has a handle and PointToScreen yields real
                // screen coordinates.
                host.Show();
                Point? shown = null;
                designed.Surface.OnContextMenu += pt => shown = pt;
                Point screen = designed.Surface.DesignContainer.PointToScreen(new Point(10, 20));

                IMenuCommandService menu = (IMenuCommandService)designed.Surface.GetDesignService(typeof(IMenuCommandService));
                menu.ShowContextMenu(MenuCommands.SelectionMenu, screen.X, screen.Y);

                Assert.NotEqual(new Point(10, 20), screen);
                Assert.Equal(new Point(10, 20), shown);
            }
        }
    }
}
