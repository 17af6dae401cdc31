/*
 * Wraps a MenuCommandService built on the given service provider and forwards command and verb
 * registration and lookup to it. Context-menu display is not done here: ShowContextMenu only
 * raises OnContextMenu with the requested point, leaving the listener to show a menu. GlobalInvoke
 * first runs a registered command that is supported and otherwise defers to the inner service.
 * Dispose disposes the inner service and drops the reference to it.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing;

namespace DesignPanel.Service
{
    /// <summary>
    /// Receives the x and y values passed to ShowContextMenu, combined into one point.
    /// </summary>
    public delegate void HookContextMenu(Point ptMouse);

    public class MenuService : IMenuCommandService, IDisposable
    {
        #region Implementation of IMenuCommandService

        internal event HookContextMenu OnContextMenu;

        private System.IServiceProvider m_serviceProvider = null;

        private MenuCommandService m_menuCommandService = null;

        public MenuService(System.IServiceProvider serviceProvider)
        {
            m_serviceProvider = serviceProvider;
            m_menuCommandService = new MenuCommandService(serviceProvider);
        }

        public void AddCommand(MenuCommand command)
        {
            m_menuCommandService.AddCommand(command);
        }

        public void AddVerb(DesignerVerb verb)
        {
            m_menuCommandService.AddVerb(verb);
        }

        public System.ComponentModel.Design.MenuCommand FindCommand(CommandID commandID)
        {
            return m_menuCommandService.FindCommand(commandID);
        }

        public bool GlobalInvoke(CommandID commandID)
        {
            MenuCommand cmd = FindCommand(commandID);
            // A missing or unsupported command falls through to the inner service, whose result is
            // returned.
            if (cmd != null && cmd.Supported == true)
            {
                cmd.Invoke();
                return true;
            }
            return m_menuCommandService.GlobalInvoke(commandID);
        }

        public void RemoveCommand(MenuCommand command)
        {
            m_menuCommandService.RemoveCommand(command);
        }

        public void RemoveVerb(DesignerVerb verb)
        {
            m_menuCommandService.RemoveVerb(verb);
        }

        /// <summary>
        /// The menu ID is ignored; nothing happens when OnContextMenu has no subscriber.
        /// </summary>
        public void ShowContextMenu(CommandID menuID, int x, int y)
        {
            if (OnContextMenu != null)
            {
                OnContextMenu(new Point(x, y));
            }
        }

        public DesignerVerbCollection Verbs
        {
            get { return m_menuCommandService.Verbs; }
        }
        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            m_menuCommandService.Dispose();
            m_menuCommandService = null;
        }
        
        #endregion
    }
}
