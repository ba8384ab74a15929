using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Contract.Common;
using Contract.LightingEffectsLib;
using Contract.MacroLib;
using Contract.MappingsLib;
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
            // A second plugged device, the target of inter-device assignments.
            DeviceInfo objKeyboard = new DeviceInfo { Handle = 2, Name = "Example Keyboard", Product_ID = 0x0002, Edition_ID = 0x0001, Layout = "en-US" };
            ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.Add(objKeyboard);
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

            // The keyboard's cable: unplugs the keyboard, or plugs it in again.
            objWindow.btnPlugKeyboard.Click += (sender, e) =>
            {
                ObservableCollection<DeviceInfo> objDevices = ApplicationSetting.GetApplicationSettingInstance().PlugedDevices;
                if (!objDevices.Remove(objKeyboard))
                {
                    objDevices.Add(objKeyboard);
                }
                objWindow.btnPlugKeyboard.Content = objDevices.Contains(objKeyboard) ? "Unplug keyboard" : "Plug keyboard";
            };

            // The host's settings, once they have switched: this example has one language, so
            // its language setting only announces the switch; the theme switches between the two.
            SynapseUiTheme objTheme = SynapseUiTheme.Dark;
            objWindow.btnLanguage.Click += (sender, e) => UtilityFunctions.RaiseLanguageChange();
            objWindow.btnTheme.Click += (sender, e) =>
            {
                objTheme = objTheme == SynapseUiTheme.Dark ? SynapseUiTheme.Light : SynapseUiTheme.Dark;
                objWindow.btnTheme.Content = "Theme: " + objTheme;
                UtilityFunctions.RaiseThemeChange(objTheme);
            };

            // The mouse's own profile button: the device moves to its next profile.
            objWindow.btnProfileButton.Click += (sender, e) => StandInMouse.PressProfileButton(objDevice.Handle);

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
                if (objModule?.PluginCode == Constants.IXTELIN_MACRO_MODULE)
                {
                    ShowMacroModule(objWindow);
                }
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

        /// <summary>
        /// The macro module's use of the plug-in, as the macro studio makes it: a macro-mode
        /// instance (never started) loads the mouse's profiles and mappings; once it reports them
        /// loaded, the module lists the profiles it reads through IMacro and hands it the device's
        /// stored mappings.
        /// </summary>
        private static void ShowMacroModule(HostWindow objWindow)
        {
            object objModuleContent = objWindow.pluginContent.Content;
            RzMouseUI objMacroPlugin = null;
            Action objDataLoaded = null;
            objDataLoaded = () =>
            {
                UtilityFunctions.MacroDataLoaded -= objDataLoaded;
                IMacro objMacro = (IMacro)objMacroPlugin.GetUiContent();
                long handle = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle;
                Mappings objMappings = new MappingClient().GetByDeviceHandle(handle);
                objMacro.SetMappings(objMappings);
                if (objWindow.pluginContent.Content != objModuleContent)
                {
                    return;
                }
                StackPanel objPanel = new StackPanel { Margin = new Thickness(20) };
                objPanel.Children.Add(new TextBlock { Text = "Macros: the mouse's profiles, read through the plug-in, which holds the " + objMappings.MappingList.Count + " stored mappings handed to it" });
                objPanel.Children.Add(new ListBox { ItemsSource = objMacro.GetDeviceProfiles(handle).Select(p => p.Name).ToList() });
                objWindow.pluginContent.Content = objPanel;
            };
            UtilityFunctions.MacroDataLoaded += objDataLoaded;
            objMacroPlugin = new RzMouseUI("MacroStudio");
        }
    }
}
