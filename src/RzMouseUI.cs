/*
 * Wraps a MainControl view as a configurator plugin and builds it from the Unity container in one
 * of two ways: by the "ConfiguratorForDevice" name for the device configurator, or through the
 * unnamed registration with a forMacro string override for macro studio. RegisterContainer makes
 * both registrations. GetUiContent hands the plugin model to the panel before returning it.
 * OnPluginStart initializes the panel, and OnPluginStop releases it.
 */
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Common.Unity;
using Ixtelin.Synapse3.Configurator.Plugins;
using System.Windows.Controls;
using Unity;
using Unity.Injection;
using Unity.Resolution;

namespace Ixtelin.Mouse.UI
{

    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
    }

    public class RzMouseUI : PluginBase
    {
        #region Fields
        private MainControl _Panel;
        #endregion

        #region Constructor
        public RzMouseUI()
        {
            // The named resolution picks the registration whose constructor receives only the
            // container.
            _Panel = Container.Resolve<MainControl>("ConfiguratorForDevice");
        }

        //constructor to be called when RzMouseUI is used in macrostudio
        public RzMouseUI(string forMacro)
        {
            // The override supplies the string argument of the unnamed registration, so "forMacro"
            // must match the parameter name in MainControl's constructor.
            _Panel = Container.Resolve<MainControl>(
               new ParameterOverride("forMacro", forMacro)
               );
        }
        #endregion

        #region Client Methods
        public override UserControl GetUiContent()
        {
            
            // The model is assigned on every call, so the panel holds the current model whenever
            // it is returned.
            _Panel.PluginModelObject = GetSetPluginModel;
            return _Panel;
        }
        public override ICustomizeView GetCustomizeView()
        {
            if (_Panel != null)
            {
                return _Panel.GetCustomizeView;
            }
            return null;
        }
        public override void OnPluginStart()
        {
            base.OnPluginStart();
            _Panel.InitializePlugin();
        }
        public override void OnPluginStop()
        {
            // After the panel is released, GetCustomizeView returns null.
            _Panel = null;
            base.OnPluginStop();
        }
        
        public System.Windows.Threading.Dispatcher GetDispatcher()
        {
            return _Panel.Dispatcher;
        }
        public override void OnPluginStateChanged(bool isMaximized, TabControl objtab)
        {
            base.OnPluginStateChanged(isMaximized, objtab);
        }
        public override void RegisterContainer()
        {
            //Register Default Plugin Interfaces
            Container.Resolve<UnityRegistration>().RegisterContainer();
            //Register the views for the container
            Container.RegisterType<MainControl>("ConfiguratorForDevice", new InjectionConstructor(Container));
            //Register the view for the macro studio, which passes forMacro as a resolver override
            Container.RegisterType<MainControl>(new InjectionConstructor(Container, typeof(string)));
        }
        #endregion
    }
}
