// Stand-in for UtilityFunctions of the host library Ixtelin.Synapse3.Common: shared lists and
// events of the host, enum texts from the string resources, tree lookups and small helpers.
namespace Ixtelin.Synapse3.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Media3D;
    using System.Windows.Shapes;
    using Contract.Common;
    using Contract.MacroLib;
    using Contract.MappingsLib;
    using Gma.System.MouseKeyHook;
    using Newtonsoft.Json;
    using PluginEngine.Enums;
    using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
    using Keys = System.Windows.Forms.Keys;

    public static class UtilityFunctions
    {
        /// <summary>
        /// Width of the button list and action panels beside the product.
        /// </summary>
        private const double panelWidth = 227;

        /// <summary>
        /// Mapping groups only the running host can carry out, so on-board memory cannot hold them.
        /// </summary>
        private static readonly MappingGroup[] hostOnlyGroups =
        {
            MappingGroup.TextBlock, MappingGroup.Launch, MappingGroup.WindowsShortCuts, MappingGroup.WindowsCharms, MappingGroup.InterDevice,
            MappingGroup.SwitchLightpac, MappingGroup.Profile, MappingGroup.SwitchProfile, MappingGroup.UpDown_SwitchProfile
        };

        /// <summary>
        /// Sensitivity functions only the host can run: on-the-fly sensitivity needs its panel on screen.
        /// </summary>
        private static readonly SensitivityAssignment[] hostOnlySensitivity = { SensitivityAssignment.OTF, SensitivityAssignment.SwitchState, SensitivityAssignment.Toggle };

        private static readonly Dictionary<CallBackType, Func<object, bool>> pluginCallBacks = new Dictionary<CallBackType, Func<object, bool>>();

        /// <summary>
        /// Group names of the customize screen.
        /// </summary>
        public enum MambaDeviceView
        {
            Top_View
        }

        /// <summary>
        /// Ids of the profiles with on-board memory writes still running.
        /// </summary>
        public static List<Guid> OBMProcessingProfilesIds { get; } = new List<Guid>();

        /// <summary>
        /// OBMErrorIndex values of the on-board memory operations that failed.
        /// </summary>
        public static List<int> OBMErrorsInfoList { get; } = new List<int>();

        /// <summary>
        /// Module kinds of the host: name to PluginType value.
        /// </summary>
        public static Dictionary<string, int> pluginListDictionary { get; } = new Dictionary<string, int>();

        /// <summary>
        /// Raised when the host switches language; plug-ins reload their texts.
        /// </summary>
        public static event Action LanguageChange;

        public static event Action<SynapseUiTheme> ThemeChange;

        /// <summary>
        /// Raised when a write of the sensitivity starts.
        /// </summary>
        public static event EventHandler runAnimationForDpi;

        /// <summary>
        /// Raised when a write of the sensitivity stages starts.
        /// </summary>
        public static event EventHandler runAnimationForDpiStages;

        /// <summary>
        /// Raised when a plug-in has loaded its macro data (the macro studio waits for it).
        /// </summary>
        public static event Action MacroDataLoaded;

        public static void RaiseMacroDataLoadedEvent()
        {
            MacroDataLoaded?.Invoke();
        }

        /// <summary>
        /// The host switched language; plug-ins reload their texts.
        /// </summary>
        public static void RaiseLanguageChange()
        {
            LanguageChange?.Invoke();
        }

        /// <summary>
        /// The host switched theme.
        /// </summary>
        public static void RaiseThemeChange(SynapseUiTheme theme)
        {
            ThemeChange?.Invoke(theme);
        }

        public static void RaiseRunAnimationForDpiStages(object sender)
        {
            runAnimationForDpiStages?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Text of an enum value from the string resources, under the key
        /// "&lt;enum type name&gt;_&lt;numeric value&gt;" (e.g. "AssignmentType_3"), so names that share a
        /// value share the text. Without the resource the name is returned.
        /// </summary>
        public static string GetLocalizedValue(this Enum value)
        {
            string key = value.GetType().Name + "_" + Convert.ToInt64(value);
            return Application.Current?.TryFindResource(key) as string ?? value.ToString();
        }

        /// <summary>
        /// The string the host attaches to an enum value; the same text as GetLocalizedValue.
        /// </summary>
        public static string GetStringValue(Enum value)
        {
            return GetLocalizedValue(value);
        }

        /// <summary>
        /// First element of type T with the given name under root, in the visual or logical tree.
        /// </summary>
        public static T FindElementByName<T>(DependencyObject root, string name) where T : FrameworkElement
        {
            var pending = new Stack<DependencyObject>();
            var seen = new HashSet<DependencyObject>();
            pending.Push(root);
            while (pending.Count > 0)
            {
                DependencyObject current = pending.Pop();
                if (current == null || !seen.Add(current))
                {
                    continue;
                }

                if (current is T element && element.Name == name)
                {
                    return element;
                }

                if (current is Visual || current is Visual3D)
                {
                    for (int i = 0; i < VisualTreeHelper.GetChildrenCount(current); i++)
                    {
                        pending.Push(VisualTreeHelper.GetChild(current, i));
                    }
                }

                foreach (DependencyObject child in LogicalTreeHelper.GetChildren(current).OfType<DependencyObject>())
                {
                    pending.Push(child);
                }
            }

            return null;
        }

        /// <summary>
        /// First descendant of type T in the visual tree, nearest first.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            var pending = new Queue<DependencyObject>();
            pending.Enqueue(parent);
            while (pending.Count > 0)
            {
                DependencyObject current = pending.Dequeue();
                if (!(current is Visual || current is Visual3D))
                {
                    continue;
                }

                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(current); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(current, i);
                    if (child is T found)
                    {
                        return found;
                    }

                    pending.Enqueue(child);
                }
            }

            return null;
        }

        /// <summary>
        /// Opens (to the given width) or closes (to width 0) a button panel beside the product. A
        /// closed panel stays laid out, so its lists keep their item containers. The placeholder
        /// stands in for the button list while neither panel is open; the product name moves with
        /// the panels.
        /// </summary>
        public static void ShowHideButtonMapping(FrameworkElement panel, bool show, bool isListVisible, bool isActionVisible, Rectangle placeholder = null, double width = panelWidth)
        {
            if (panel != null)
            {
                panel.Width = show ? width : 0;
            }

            if (placeholder != null)
            {
                placeholder.Visibility = isListVisible || isActionVisible ? Visibility.Collapsed : Visibility.Visible;
            }

            UpdateProductNamePosition(isListVisible, isActionVisible);
        }

        /// <summary>
        /// Keeps the host's product name clear of the open button panels.
        /// </summary>
        public static void UpdateProductNamePosition(bool isListVisible, bool isActionVisible)
        {
            Grid cover = FindElementByName<Grid>(Application.Current?.MainWindow, "bottomProductCover");
            if (cover != null)
            {
                cover.Margin = new Thickness(isListVisible ? panelWidth : 0, 0, isActionVisible ? panelWidth : 0, 0);
            }
        }

        /// <summary>
        /// Saves the user's settings (the first-run flags).
        /// </summary>
        public static void UpdateSetting()
        {
            ApplicationSetting.GetApplicationSettingInstance().Save();
        }

        /// <summary>
        /// Keeps the plug-in's callback of a kind, replacing the one before.
        /// </summary>
        public static void SetCurrentPluginCallBack(CallBackType type, Func<object, bool> callBack)
        {
            pluginCallBacks[type] = callBack;
        }

        /// <summary>
        /// Drops the callbacks of the plug-in that is closing.
        /// </summary>
        public static void RemoveCurrentPluginCallBack()
        {
            pluginCallBacks.Clear();
        }

        /// <summary>
        /// Asks the current plug-in's callback of a kind; false when there is none.
        /// </summary>
        public static bool CallCurrentPluginCallBack(CallBackType type, object argument = null)
        {
            return pluginCallBacks.TryGetValue(type, out Func<object, bool> callBack) && callBack(argument);
        }

        /// <summary>
        /// Records a screen the user opened. -1 is a new step: the entries ahead of the current one
        /// are dropped and the new one becomes current. Other values mean the host is moving back or
        /// forward through entries it already holds.
        /// </summary>
        public static void TraceAndUpdateUserNavigationHistory(UserNavigationModel model, int isBackForward)
        {
            UserNavigationHistory history = UserNavigationHistory.GetInstance();
            if (isBackForward != -1)
            {
                return;
            }

            int current = history.UserNavigation.FindIndex(p => p.IsCurrent);
            if (current >= 0)
            {
                history.UserNavigation.RemoveRange(current + 1, history.UserNavigation.Count - current - 1);
            }

            history.UserNavigation.ForEach(p => p.IsCurrent = false);
            model.IsCurrent = true;
            history.UserNavigation.Add(model);
            history.IsHistoryUpdate = true;
        }

        /// <summary>
        /// A new Device with the identity fields (Handle, Name, Product_ID, Edition_ID) of the given one.
        /// </summary>
        public static Device ConvertDevice(DeviceInfo device)
        {
            // Round trip through JSON: the copy gets exactly the fields Device declares.
            return JsonConvert.DeserializeObject<Device>(JsonConvert.SerializeObject(device));
        }

        /// <summary>
        /// Adds the name resource "&lt;Product_ID&gt;_&lt;Edition_ID&gt;" of a device, when the host
        /// knows the device among the plugged ones.
        /// </summary>
        public static void AddDeviceResources(Device device)
        {
            string key = DeviceKey(device);
            DeviceInfo known = ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.FirstOrDefault(d => DeviceKey(d) == key);
            if (known != null && Application.Current != null)
            {
                Application.Current.Resources[key] = known.Name;
            }
        }

        /// <summary>
        /// Sorts a list in place.
        /// </summary>
        public static void Sort<T>(IList<T> list, Comparison<T> comparison)
        {
            List<T> sorted = list.ToList();
            sorted.Sort(comparison);
            for (int i = 0; i < sorted.Count; i++)
            {
                list[i] = sorted[i];
            }
        }

        /// <summary>
        /// Whether on-board memory can hold the mapping: any group the device runs by itself.
        /// </summary>
        public static bool IsValid(this Mapping mapping)
        {
            return mapping != null && !hostOnlyGroups.Contains(mapping.MappingGroup);
        }

        /// <summary>
        /// Whether the macro can go to on-board memory: the service holds it.
        /// </summary>
        public static bool IsValid(this Macro macro)
        {
            return macro != null;
        }

        /// <summary>
        /// IsValid, and for a sensitivity mapping also a function the device runs by itself.
        /// </summary>
        public static bool IsValidExtension(this Mapping mapping)
        {
            return IsValid(mapping)
                && !(mapping.MappingGroup == MappingGroup.Sensitivity && hostOnlySensitivity.Contains(mapping.SensitivityGroup?.SensitivityAssignment ?? SensitivityAssignment.Default));
        }

        /// <summary>
        /// Keys the key recorder ignores: the Windows and application keys and Sleep.
        /// </summary>
        public static bool CheckSpecialKeyPress(Keys key)
        {
            return key == Keys.LWin || key == Keys.RWin || key == Keys.Apps || key == Keys.Sleep;
        }

        /// <summary>
        /// Whether a key-down is swallowed while recording: the keys the recorder ignores.
        /// </summary>
        public static bool IsHandleKeyDown(KeyEventArgsExt e)
        {
            return CheckSpecialKeyPress(KeyOf(e));
        }

        /// <summary>
        /// Whether a key-up ends a recorded key: a key the recorder takes.
        /// </summary>
        public static bool ValidateKeyUp(KeyEventArgsExt e)
        {
            Keys key = KeyOf(e);
            return key != Keys.None && !CheckSpecialKeyPress(key);
        }

        /// <summary>
        /// The key of a hook event (the hook's events are Windows Forms key events).
        /// </summary>
        private static Keys KeyOf(object e)
        {
            return (e as KeyEventArgs)?.KeyCode ?? Keys.None;
        }

        private static string DeviceKey(Device device)
        {
            return device.Product_ID + "_" + device.Edition_ID;
        }
    }
}
