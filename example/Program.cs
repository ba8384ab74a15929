using System;
using System.Windows;
using System.Windows.Controls;
using Contract.Common;
using Contract.LightingEffectsLib;
using Contract.MacroLib;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.DynamicTabMenuControl;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Mouse.UI.Example
{
    /// <summary>
    /// A short example host: it does the host's part of starting the plug-in and no more.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application objApplication = new Application();
            objApplication.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/Ixtelin.Synapse3.CommonResources;component/Resources/Strings.xaml") });

            // The connected mouse, and the modules the host has installed.
            DeviceInfo objDevice = new DeviceInfo { Handle = 1, Name = "Example Mouse", Product_ID = 0x0001, Edition_ID = 0x0001, Layout = "en-US" };
            ApplicationSetting.GetApplicationSettingInstance().CurrentDevice = objDevice;
            ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.Add(objDevice);
            UtilityFunctions.pluginListDictionary["Device"] = (int)PluginEngine.Enums.PluginType.Device;
            UtilityFunctions.pluginListDictionary["Macro"] = (int)PluginEngine.Enums.PluginType.Macro;
            UtilityFunctions.pluginListDictionary["Lighting"] = (int)PluginEngine.Enums.PluginType.RGB;

            // One macro and one lightpac, as those modules would have stored them, so a button can
            // be given a macro or a lightpac.
            new MacroClient().Add(new Macro { Guid = Guid.NewGuid(), Name = "Example Macro" });
            new LightingEffectsClient().Add(new LightingEffects { Guid = Guid.NewGuid(), Name = "Example Lightpac" });

            HostWindow objWindow = new HostWindow();
            objApplication.MainWindow = objWindow;

            RzMouseUI objPlugin = new RzMouseUI();
            objPlugin.GetSetPluginModel = new PluginModel { Name = "Mouse", PluginCode = "Mouse", Type = "Device" };
            objWindow.Closed += (sender, e) => objPlugin.OnPluginStop();

            // The module menu switches modules: the mouse plug-in, or another module (macros,
            // lighting), which this example only names.
            TabMenuVM objTabMenuVM = (TabMenuVM)objWindow.MainTabMenu.DataContext;
            objTabMenuVM.PropertyChanged += (sender, e) => ShowModule(objWindow, objPlugin, objTabMenuVM);
            objWindow.btnMouseModule.Click += (sender, e) => objTabMenuVM.CurentPlugin = objPlugin.GetSetPluginModel;

            // Plug-ins start once the host's dispatcher runs: their workers report back through it.
            objApplication.Startup += (sender, e) =>
            {
                objTabMenuVM.CurentPlugin = objPlugin.GetSetPluginModel;
                objWindow.Show();
            };
            objApplication.Run();
        }

        /// <summary>
        /// Shows the module picked in the menu. Leaving the plug-in first asks it (true: stay) and
        /// unloads it; it is started again each time it is shown and opens on its first tab.
        /// </summary>
        private static void ShowModule(HostWindow objWindow, RzMouseUI objPlugin, TabMenuVM objTabMenuVM)
        {
            PluginModel objModule = objTabMenuVM.CurentPlugin;
            if (objModule?.PluginCode != objPlugin.GetSetPluginModel.PluginCode)
            {
                if (objWindow.pluginContent.Content is MainControl && UtilityFunctions.CallCurrentPluginCallBack(CallBackType.DirtyChange))
                {
                    objTabMenuVM.CurentPlugin = objPlugin.GetSetPluginModel;
                    return;
                }
                objWindow.pluginContent.Content = new TextBlock { Text = objModule?.Name + " (a module of the host, not part of this example)", Margin = new Thickness(20) };
                return;
            }
            if (objWindow.pluginContent.Content is MainControl)
            {
                return;
            }
            objPlugin.OnPluginStart();
            UserControl objContent = objPlugin.GetUiContent();
            objWindow.pluginContent.Content = objContent;
            ((CommonNavigationalPropertiesInterface)objContent).SelectedTab = 0;
        }
    }
}
