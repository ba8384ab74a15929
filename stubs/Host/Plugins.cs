// Stand-in for the host's plug-in base (Ixtelin.Synapse3.Configurator.Plugins).
namespace Ixtelin.Synapse3.Configurator.Plugins
{
    using System.Windows.Controls;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.Model;

    public abstract class PluginBase
    {
        public virtual UserControl GetUiContent() { return null; }
        public virtual ICustomizeView GetCustomizeView() { return null; }
        public virtual void OnPluginStart() { }
        public virtual void OnPluginStop() { }
        public virtual void OnPluginStateChanged(bool isMaximized, TabControl objtab) { }
        public virtual void RegisterContainer() { }
    }
}
namespace Ixtelin.Synapse3.Common
{
    public class ContainerLoader { }
}
namespace Ixtelin.Synapse3.Common.Unity
{
    public class UnityRegistration { }
}
