/*
 * Extends the Windows Forms design surface with its own menu-command, designer-option and toolbox
 * services, registered in the surface's service container when it is constructed. It subscribes to
 * the designer host's component-change notifications and to the selection service, and re-raises
 * each one as its own event with the surface as sender. Context-menu requests from the menu
 * service are converted from screen coordinates to the design view's client coordinates before
 * subscribers see them. GetDesignService returns the locally held service instances for a few
 * types and falls back to the container for every other type.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Windows.Forms;
using DesignPanel.Service;
using ControlLibrary;

namespace DesignPanel
{
    public class DesignSurfaceEx : DesignSurface
    {
        #region Event Definition

        public event HookContextMenu OnContextMenu;

        public event ComponentEventHandler OnComponentAdded;

        public event ComponentEventHandler OnComponentRemoved;

        public event ComponentRenameEventHandler OnComponentRename;

        public event ComponentChangedEventHandler OnComponentChanged;

        public event EventHandler OnSelectionChanged;
        #endregion

        #region Member Variable
        private IDesignerHost m_theDesignerHost = null;
        private ISelectionService m_theSelectionService = null;
        private Control m_theDesignContainer = null;
        private MenuService m_theMenuService = null;
        private DesignerOptionService m_theOptionService = null;
        private ControlListService m_theToolboxService = null;
        #endregion

        public DesignSurfaceEx()
            : base()
        {
            // The base surface already registers IDesignerHost in its container, so the host is
            // available here, before any root component is loaded.
            m_theDesignerHost = ServiceContainer.GetService(typeof(IDesignerHost)) as IDesignerHost;

            // Built on the service container, which still answers the inner service's look-ups
            // while the surface is being disposed.
            m_theMenuService = new DesignPanel.Service.MenuService(ServiceContainer);
            // These services are registered in the constructor, before BeginLoad can be called, so
            // designers created during loading find them in the container.
            ServiceContainer.AddService(typeof(IMenuCommandService), m_theMenuService);

            m_theOptionService = new DesignerOptionServiceEx();
            ServiceContainer.AddService(typeof(DesignerOptionService), m_theOptionService);

            m_theToolboxService = new ControlListService();
            ServiceContainer.AddService(typeof(IToolboxService), m_theToolboxService);

            // ShowContextMenu calls from designers reach subscribers of OnContextMenu through this
            // handler.
            m_theMenuService.OnContextMenu += new HookContextMenu(View_OnContextMenu);

            // The host is cast rather than queried as a service; if it does not implement
            // IComponentChangeService, none of the four component events are raised.
            IComponentChangeService change = m_theDesignerHost as IComponentChangeService;
            if (change != null)
            {
                change.ComponentAdded += new ComponentEventHandler(View_ComponentAdded);
                change.ComponentRemoved += new ComponentEventHandler(View_ComponentRemoved);
                change.ComponentRename += new ComponentRenameEventHandler(View_ComponentRename);
                change.ComponentChanged += new ComponentChangedEventHandler(View_ComponentChanged);
            }

            // ISelectionService is not one of the locally held types, so GetDesignService passes
            // this lookup through to the container.
            m_theSelectionService = GetDesignService(typeof(ISelectionService)) as ISelectionService;
            if (m_theSelectionService != null)
            {
                m_theSelectionService.SelectionChanged += new EventHandler(View_ComponentSelectionChanged);
            }
        }

        /// <summary>
        /// The bool result of GlobalInvoke is discarded, so callers cannot tell whether any command
        /// ran.
        /// </summary>
        public void CommandInvoke(CommandID id)
        {
            m_theMenuService.GlobalInvoke(id);
        }

        #region Hook Events
        /// <summary>
        /// Each hook handler below re-raises only when there are subscribers, and passes this
        /// surface as sender in place of the host or selection service.
        /// </summary>
        void View_ComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            if (OnComponentChanged != null)
            {
                OnComponentChanged(this, e);
            }
        }

        void View_ComponentSelectionChanged(object sender, EventArgs e)
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged(this, e);
            }
        }

        void View_ComponentRename(object sender, ComponentRenameEventArgs e)
        {
            if (OnComponentRename != null)
            {
                OnComponentRename(this, e);
            }
        }

        void View_ComponentAdded(object sender, ComponentEventArgs e)
        {
            if (OnComponentAdded != null)
            {
                OnComponentAdded(this, e);
            }
        }

        void View_ComponentRemoved(object sender, ComponentEventArgs e)
        {
            if (OnComponentRemoved != null)
            {
                OnComponentRemoved(this, e);
            }
        }

        void View_OnContextMenu(Point ptMouse)
        {
            if (OnContextMenu != null)
            {
                // For example, if the container's client origin is at screen point (100, 50), a
                // request at (140, 90) reaches subscribers as (40, 40).
                Point ptClient = DesignContainer.PointToClient(ptMouse);
                OnContextMenu(ptClient);
            }
        }
        #endregion

        public IDesignerHost Host
        {
            get { return m_theDesignerHost; }
        }

        public Control RootComponent
        {
            get
            {
                if (m_theDesignerHost != null)
                {
                    return m_theDesignerHost.RootComponent as System.Windows.Forms.Control;
                }
                return null;
            }
        }

        /// <summary>
        /// The first non-null View is cached; a null result is not cached, so it is looked up again
        /// on the next call.
        /// </summary>
        public Control DesignContainer
        {
            get
            {
                if (m_theDesignContainer == null)
                {
                    m_theDesignContainer = View as Control;
                }
                return m_theDesignContainer;
            }
        }

        public ISelectionService Selections 
        {
            get { return m_theSelectionService; }
        }

        /// <summary>
        /// For example, a request for IToolboxService returns the ControlListService field
        /// directly, while IDesignerHost or ISelectionService come from the container.
        /// </summary>
        public object GetDesignService(Type serviceType)
        {
            if (serviceType == typeof(IMenuCommandService))
            {
                return m_theMenuService;
            }
            else if (serviceType == typeof(IDesignerOptionService))
            {
                return m_theOptionService;
            }
            else if (serviceType == typeof(IToolboxService))
            {
                return m_theToolboxService;
            }

            return ServiceContainer.GetService(serviceType);
        }

        public void AddService(Type serviceType, object serviceInstance)
        {
            ServiceContainer.AddService(serviceType, serviceInstance);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Supplies the option tree the Windows Forms designer reads: under the root, a
        /// WindowsFormsDesigner collection with a General child whose properties come from one
        /// DesignerOptions instance.
        /// </summary>
        internal class DesignerOptionServiceEx : DesignerOptionService
        {
            public DesignerOptionServiceEx()
            {
            
            }

            protected override void PopulateOptionCollection(DesignerOptionCollection options)
            {
                // Only the root collection, which has no parent, is filled, so the tree is built
                // once.
                if (null != options.Parent)
                {
                    return;
                }
                
                DesignerOptions dlgOptions = new DesignerOptions();
                // The grid is 8 by 8 but hidden and not snapped to, so alignment relies on snap
                // lines; smart tags are turned off.
                dlgOptions.GridSize = new Size(8, 8);
                dlgOptions.SnapToGrid = false;
                dlgOptions.ShowGrid = false;
                dlgOptions.ObjectBoundSmartTagAutoShow = true;
                dlgOptions.UseSnapLines = true;
                dlgOptions.UseSmartTags = false;
                // The returned collections are not used afterwards, because CreateOptionCollection
                // attaches each new collection to the parent passed in.
                DesignerOptionCollection winFrmDesignerCollection = CreateOptionCollection(options, "WindowsFormsDesigner", null);
                DesignerOptionCollection generalCollection = CreateOptionCollection(winFrmDesignerCollection, "General", dlgOptions);
            }

        }
    }
}
