// Stand-in for the host's settings, navigation history, constants and small helpers
// (host library Ixtelin.Synapse3.Common).
namespace Ixtelin.Synapse3.Common
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Windows;
    using Contract.Common;
    using Ixtelin.Synapse3.Logging;
    using Newtonsoft.Json;

    /// <summary>
    /// The host's settings and state, one instance for the whole program.
    /// </summary>
    public class ApplicationSetting
    {
        /// <summary>
        /// Where the user's first-run flags are kept between runs.
        /// </summary>
        private static readonly string settingsFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Ixtelin", "Synapse3", "settings.json");

        public static ApplicationSetting _instance = new ApplicationSetting();

        private ApplicationSetting()
        {
            try
            {
                if (File.Exists(settingsFile))
                {
                    JsonConvert.PopulateObject(File.ReadAllText(settingsFile), this);
                }
            }
            catch (Exception ex)
            {
                RzLogger.WriteLogs("Settings not read: " + ex.Message);
            }
        }

        public static ApplicationSetting GetApplicationSettingInstance()
        {
            return _instance ?? (_instance = new ApplicationSetting());
        }

        /// <summary>
        /// Device whose plug-in is shown.
        /// </summary>
        public DeviceInfo CurrentDevice { get; set; }

        public Profile ActiveProfile { get; set; }

        /// <summary>
        /// Devices connected now; the host adds and removes them as they come and go.
        /// </summary>
        public ObservableCollection<DeviceInfo> PlugedDevices { get; set; } = new ObservableCollection<DeviceInfo>();

        /// <summary>
        /// ButtonKey of the button being assigned.
        /// </summary>
        public string ButtonAction { get; set; } = string.Empty;

        public string CurrentCulture { get; set; } = "en-US";

        public bool IsBasicMode { get; set; }

        /// <summary>
        /// Whether the on-board memory hint is still to be shown.
        /// </summary>
        public bool IsFirstLoad { get; set; } = true;

        /// <summary>
        /// Whether the hybrid storage hint is still to be shown.
        /// </summary>
        public bool IsHybridStorageFirstLoad { get; set; } = true;

        /// <summary>
        /// Whether the HyperShift hint is still to be shown.
        /// </summary>
        public bool IsHypershiftFirstLoad { get; set; } = true;

        public bool WindowsHighContrastTheme { get; set; }

        /// <summary>
        /// English texts by resource key (the stand-in has English only).
        /// </summary>
        public Dictionary<string, string> EnglishDictionary
        {
            get
            {
                return ReadTexts();
            }
        }

        /// <summary>
        /// Texts of the current language by resource key.
        /// </summary>
        public Dictionary<string, string> OthersDictionary
        {
            get
            {
                return ReadTexts();
            }
        }

        /// <summary>
        /// Writes the first-run flags to the settings file.
        /// </summary>
        internal void Save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(settingsFile));
                File.WriteAllText(settingsFile, JsonConvert.SerializeObject(new { IsFirstLoad, IsHybridStorageFirstLoad, IsHypershiftFirstLoad }));
            }
            catch (Exception ex)
            {
                RzLogger.WriteLogs("Settings not saved: " + ex.Message);
            }
        }

        /// <summary>
        /// The string resources of the application, merged dictionaries included.
        /// </summary>
        private static Dictionary<string, string> ReadTexts()
        {
            var texts = new Dictionary<string, string>();
            if (Application.Current != null)
            {
                AddTexts(Application.Current.Resources, texts);
            }

            return texts;
        }

        private static void AddTexts(ResourceDictionary resources, Dictionary<string, string> texts)
        {
            foreach (ResourceDictionary merged in resources.MergedDictionaries)
            {
                AddTexts(merged, texts);
            }

            foreach (object key in resources.Keys)
            {
                if (key is string name && resources[key] is string text)
                {
                    texts[name] = text;
                }
            }
        }
    }

    /// <summary>
    /// Screens the user opened, for the host's back and forward buttons.
    /// </summary>
    public class UserNavigationHistory
    {
        private static UserNavigationHistory instance;

        public static UserNavigationHistory GetInstance()
        {
            return instance ?? (instance = new UserNavigationHistory());
        }

        public List<UserNavigationModel> UserNavigation { get; } = new List<UserNavigationModel>();

        /// <summary>
        /// Whether the last trace added an entry.
        /// </summary>
        public bool IsHistoryUpdate { get; set; }
    }

    /// <summary>
    /// One screen in the navigation history.
    /// </summary>
    public class UserNavigationModel
    {
        public string MenuItem { get; set; }

        public string SubMenuItem { get; set; }

        public int SubMenuItemIndex { get; set; }

        public bool IsCurrent { get; set; }

        public string DeviceName { get; set; }

        public Device DeviceInfo { get; set; }
    }

    public static class Constants
    {
        /// <summary>
        /// Module code, and resource key of its name, of the macro module.
        /// </summary>
        public const string IXTELIN_MACRO_MODULE = "MacroModule";

        /// <summary>
        /// Module code, and resource key of its name, of the lighting module.
        /// </summary>
        public const string IXTELIN_CHROMA_MODULE = "LightingModule";

        /// <summary>
        /// Name of the sub-menu tab item that opens the plug-in drop-down.
        /// </summary>
        public const string IXTELIN_PLUGINS_SUBMENU_DROPDOWN_TABITEM_NAME = "tabPluginsDropDown";
    }

    public static class ObjectExtensions
    {
        /// <summary>
        /// A deep copy of the object, of the same runtime type (a JSON round trip).
        /// </summary>
        public static T Copy<T>(this T source)
        {
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
            };
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source, settings), settings);
        }
    }

    public static class DeviceHelper
    {
        public static DeviceInstance GetDeviceInstance(Device device)
        {
            return new DeviceInstance(device);
        }
    }

    /// <summary>
    /// What the host knows of a device model.
    /// </summary>
    public class DeviceInstance
    {
        public DeviceInstance(Device device)
        {
            Device = device;
        }

        public Device Device { get; }

        /// <summary>
        /// Whether the device has on-board memory; the mice this plug-in serves do.
        /// </summary>
        public bool IsOBMSupported { get; set; } = true;
    }
}
