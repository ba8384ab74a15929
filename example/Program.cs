using System;
using System.Windows;
using Contract.Common;
using Contract.LightingEffectsLib;
using Contract.MacroLib;
using Ixtelin.Synapse3.Common;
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
            objPlugin.OnPluginStart();
            objWindow.pluginContent.Content = objPlugin.GetUiContent();
            objWindow.Closed += (sender, e) => objPlugin.OnPluginStop();

            objApplication.Run(objWindow);
        }
    }
}
