// Stand-in for the host's plug-in base (Ixtelin.Synapse3.Configurator.Plugins) and its container set-up.
using System.Windows.Controls;
using Ixtelin.Synapse3.CalibrationControl.Orca5;
using Ixtelin.Synapse3.CalibrationControlVM.Orca5;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;
using Unity;

namespace Ixtelin.Synapse3.Configurator.Plugins
{
    /// <summary>
    /// A plug-in the host loads. The constructor makes the container and then calls
    /// RegisterContainer, so a derived constructor body can resolve what it registers.
    /// </summary>
    public abstract class PluginBase
    {
        protected PluginBase()
        {
            Container = new UnityContainer();
            RegisterContainer();
        }

        /// <summary>
        /// The plug-in's container.
        /// </summary>
        public IUnityContainer Container { get; }

        /// <summary>
        /// The host's description of this plug-in.
        /// </summary>
        public PluginModel GetSetPluginModel { get; set; }

        public virtual UserControl GetUiContent()
        {
            return null;
        }

        public virtual ICustomizeView GetCustomizeView()
        {
            return null;
        }

        public virtual void OnPluginStart()
        {
        }

        public virtual void OnPluginStop()
        {
        }

        public virtual void OnPluginStateChanged(bool isMaximized, TabControl objtab)
        {
        }

        public virtual void RegisterContainer()
        {
        }
    }
}
namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// Registers the calibration view and view model the plug-in resolves.
    /// </summary>
    public class ContainerLoader
    {
        private readonly IUnityContainer container;

        public ContainerLoader(IUnityContainer container)
        {
            this.container = container;
        }

        public void Init()
        {
            container.RegisterType<Orca5CalibrationView>();
            container.RegisterType<Orca5CalibrationViewModel>();
        }
    }
}
namespace Ixtelin.Synapse3.Common.Unity
{
    /// <summary>
    /// Registers the host's default plug-in interfaces; the plug-in resolves none of them.
    /// </summary>
    public class UnityRegistration
    {
        public void RegisterContainer()
        {
        }
    }
}
