// Stand-in for the host's button-assignment editors and helpers (Ixtelin.Synapse3.ButtonAssignment):
// plain editors bound to the assignment model in their DataContext, no look.
namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// An assignment editor made by ButtonAssignmentFactory.
    /// </summary>
    public interface BtnAssignmentScreenInterface
    {
    }
}
namespace Ixtelin.Synapse3.ButtonAssignment
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using Contract.KeymappingsLib;
    using Contract.MappingsLib;
    using Ixtelin.Synapse3.Common;

    /// <summary>
    /// Makes the editor for a function name (compared, upper-cased, with the Function_* texts).
    /// </summary>
    public static class ButtonAssignmentFactory
    {
        private static readonly string[] functionKeys =
        {
            "Function_DEFAULT", "Function_MOUSE_FUNCTION", "Function_KEYBOARD_FUNCTION", "Function_Text",
            "Function_SENSITIVITY", "Function_INTERDEVICE", "Function_MACRO", "Function_SWITCH_PROFILE",
            "Function_Switch", "Function_LAUNCH_PROGRAM", "Function_MULTIMEDIA", "Function_WINDOWS_8_CHARMS",
            "Function_WINDOWS_SHORTCUTS", "Function_DISABLE", "Function_IXTELIN_HYPERSHIFT"
        };

        /// <summary>
        /// Returns a new editor for the function, or null for an unknown name.
        /// </summary>
        public static BtnAssignmentScreenInterface CreateandReturnObj(string type)
        {
            string key = functionKeys.FirstOrDefault(k => Application.Current.TryFindResource(k)?.ToString().ToUpper() == type?.ToUpper());
            switch (key)
            {
                case "Function_DEFAULT": return new DefaultButtonAssignment();
                case "Function_MOUSE_FUNCTION": return new MouseFunction();
                case "Function_KEYBOARD_FUNCTION": return new KeyboardFunction();
                case "Function_Text": return new TextFunction();
                case "Function_SENSITIVITY": return new SensitivityType();
                case "Function_INTERDEVICE": return new InterDevice();
                case "Function_MACRO": return new AssignMacro();
                case "Function_SWITCH_PROFILE": return new SwitchProfile();
                case "Function_Switch": return new SwitchLighting();
                case "Function_LAUNCH_PROGRAM": return new LaunchProgram();
                case "Function_MULTIMEDIA": return new MultiMedia();
                case "Function_WINDOWS_8_CHARMS": return new Windows8Charms();
                case "Function_WINDOWS_SHORTCUTS": return new WindowsShortCuts();
                case "Function_DISABLE": return new DisableControl();
                case "Function_IXTELIN_HYPERSHIFT": return new HypershiftControl();
                default: return null;
            }
        }
    }

    /// <summary>
    /// An editor listing the model's choices (listPath) with the pick bound to selectedPath. Only
    /// a pick is written back, never a selection the list cleared while its items changed.
    /// </summary>
    public abstract class ListAssignmentEditor : UserControl, BtnAssignmentScreenInterface
    {
        protected ListAssignmentEditor(string listPath, string selectedPath, string displayPath)
        {
            Content = EditorParts.List(listPath, selectedPath, displayPath);
        }
    }

    public class DefaultButtonAssignment : UserControl, BtnAssignmentScreenInterface
    {
    }

    public class DisableControl : UserControl, BtnAssignmentScreenInterface
    {
    }

    public class HypershiftControl : UserControl, BtnAssignmentScreenInterface
    {
    }

    public class MouseFunction : ListAssignmentEditor
    {
        public MouseFunction() : base("Functions", "SelectedFunction", "Function")
        {
        }
    }

    public class MultiMedia : ListAssignmentEditor
    {
        public MultiMedia() : base("MultimediaFunctions", "SelectedFunction", "Function")
        {
        }
    }

    public class Windows8Charms : ListAssignmentEditor
    {
        public Windows8Charms() : base("CharmsList", "SelectedCharm", "Name")
        {
        }
    }

    public class WindowsShortCuts : ListAssignmentEditor
    {
        public WindowsShortCuts() : base("ShortcutsList", "SelectedShortcut", "Shourtcut")
        {
        }
    }

    /// <summary>
    /// Macro editor: the macro, its playback option and its repeat count (these two only once
    /// there is a macro).
    /// </summary>
    public class AssignMacro : ListAssignmentEditor
    {
        public AssignMacro() : base("AvailableMacros", "SelectedMacro", "Name")
        {
            StackPanel objParts = EditorParts.Stack(this, EditorParts.List("PlaybackOptions", "SelectedPlybackOption", "Option"), EditorParts.Box("RepeatCount"));
            DataContextChanged += (sender, e) => objParts.IsEnabled = (e.NewValue as Ixtelin.Synapse3.Model.MacrosConfigrationModel)?.SelectedMacro != null;
        }
    }

    /// <summary>
    /// Switch profile editor: the profile, the action (switch to that profile, or next, previous,
    /// cycle up, cycle down) and the lightpac switched along with the profile.
    /// </summary>
    public class SwitchProfile : ListAssignmentEditor
    {
        public SwitchProfile() : base("AllProfiles", "SelectedProfile", "Name")
        {
            EditorParts.Stack(this, EditorParts.Actions(EditorParts.profileActions), EditorParts.Check("Switch lightpac too", "SwitchLightpacsProfile"),
                EditorParts.List("LightPacs", "SelectedLightPac", "Name"));
        }
    }

    public class SwitchLighting : ListAssignmentEditor
    {
        public SwitchLighting() : base("AllLightpacs", "SelectedLightpac", "Name")
        {
        }
    }

    /// <summary>
    /// Sensitivity editor: the types, then the clutch's custom DPI (separate X/Y, X, Y) in
    /// GetMouseDPIModel, which shows and edits the Stage of the SensitivityModel in DataContext.
    /// </summary>
    public class SensitivityType : ListAssignmentEditor
    {
        public SensitivityType() : base("SensitivityTypes", "SelectedType", "Type")
        {
            EditorParts.Stack(this, EditorParts.Check("Separate X and Y", "IsXYSensitivity", GetMouseDPIModel), EditorParts.Box("X", GetMouseDPIModel), EditorParts.Box("Y", GetMouseDPIModel));
            DataContextChanged += (sender, e) => GetMouseDPIModel.Show((e.NewValue as Ixtelin.Synapse3.Model.SensitivityModel)?.Stage);
            GetMouseDPIModel.Follow(() => (DataContext as Ixtelin.Synapse3.Model.SensitivityModel)?.Stage);
        }

        /// <summary>
        /// The custom DPI being edited.
        /// </summary>
        public MouseDPIModel GetMouseDPIModel { get; } = new MouseDPIModel();
    }

    /// <summary>
    /// Inter-device editor: the device, the option, then the option's values: the sensitivity type
    /// with the clutch's custom DPI (GetMouseDPIModel shows and edits the Stage of the model's
    /// sensitivity model), or the other device's profile, the action and the lightpac switched
    /// along (these only when there is a device). The actions offered follow the option, and a
    /// change to another option clears the action. No keymap is offered to switch to: the service
    /// holds no keymaps here.
    /// </summary>
    public class InterDevice : ListAssignmentEditor
    {
        private readonly ListBox lstActions = EditorParts.Actions(EditorParts.profileActions);
        private string shownOption;

        public InterDevice() : base("ConnectedDevices", "SelectedDevice", "Device.Name")
        {
            StackPanel objParts = EditorParts.Stack(this, EditorParts.List("Options", "SelectedOption", "Option"),
                EditorParts.List("ObjSensitivityModel.SensitivityTypes", "ObjSensitivityModel.SelectedType", "Type"),
                EditorParts.Check("Separate X and Y", "IsXYSensitivity", GetMouseDPIModel), EditorParts.Box("X", GetMouseDPIModel), EditorParts.Box("Y", GetMouseDPIModel),
                EditorParts.List("DeviceProfiles", "SelectedProfile", "Name"), lstActions, EditorParts.Check("Switch lightpac too", "SwitchLightpacsProfile"),
                EditorParts.List(null, "SelectedLightPac", "Name", new Contract.LightingEffectsLib.LightingEffectsClient().LoadLightPacsSync()));
            DataContextChanged += (sender, e) =>
            {
                if (e.OldValue is Ixtelin.Synapse3.Model.InterdeviceModel objOld)
                {
                    objOld.PropertyChanged -= Model_PropertyChanged;
                }
                if (e.NewValue is Ixtelin.Synapse3.Model.InterdeviceModel objModel)
                {
                    objModel.PropertyChanged += Model_PropertyChanged;
                    objParts.IsEnabled = objModel.ConnectedDevices?.Count > 0;
                    ShowActions(objModel);
                    GetMouseDPIModel.Show(objModel.ObjSensitivityModel?.Stage);
                }
            };
            GetMouseDPIModel.Follow(() => (DataContext as Ixtelin.Synapse3.Model.InterdeviceModel)?.ObjSensitivityModel?.Stage);
        }

        /// <summary>
        /// The custom DPI being edited for the other device.
        /// </summary>
        public MouseDPIModel GetMouseDPIModel { get; } = new MouseDPIModel();

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Ixtelin.Synapse3.Model.InterdeviceModel objModel = (Ixtelin.Synapse3.Model.InterdeviceModel)sender;
            if (e.PropertyName == "SelectedOption" && objModel.SelectedOption?.Option != shownOption)
            {
                ShowActions(objModel);
                objModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Minimum_Invalid_Value;
            }
        }

        /// <summary>
        /// Offers the keymap actions for the switch keymap option, the profile actions otherwise.
        /// </summary>
        private void ShowActions(Ixtelin.Synapse3.Model.InterdeviceModel model)
        {
            shownOption = model.SelectedOption?.Option;
            lstActions.ItemsSource = EditorParts.ActionItems(shownOption == Application.Current?.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP") as string ? EditorParts.keymapActions : EditorParts.profileActions);
        }
    }

    /// <summary>
    /// Parts the macro, switch profile and inter-device editors put below their first list, bound
    /// to the model in the DataContext (or to the given source).
    /// </summary>
    internal static class EditorParts
    {
        internal static readonly InterDevice_ProfileNavigationAssignment[] profileActions =
        {
            InterDevice_ProfileNavigationAssignment.SwitchProfile, InterDevice_ProfileNavigationAssignment.Next, InterDevice_ProfileNavigationAssignment.Previous,
            InterDevice_ProfileNavigationAssignment.Cyle_Forward, InterDevice_ProfileNavigationAssignment.Cyle_Backward
        };

        internal static readonly InterDevice_ProfileNavigationAssignment[] keymapActions =
        {
            InterDevice_ProfileNavigationAssignment.Keymap_Next, InterDevice_ProfileNavigationAssignment.Keymap_Previous,
            InterDevice_ProfileNavigationAssignment.Keymap_Cyle_Forward, InterDevice_ProfileNavigationAssignment.Keymap_Cyle_Backward
        };

        /// <summary>
        /// Puts the parts in a panel below the editor's list; returns that panel.
        /// </summary>
        internal static StackPanel Stack(ContentControl editor, params UIElement[] parts)
        {
            StackPanel objParts = new StackPanel();
            foreach (UIElement objPart in parts)
            {
                objParts.Children.Add(objPart);
            }
            // The list leaves the editor's content before it joins the new panel.
            UIElement objFirst = (UIElement)editor.Content;
            StackPanel objPanel = new StackPanel();
            editor.Content = objPanel;
            objPanel.Children.Add(objFirst);
            objPanel.Children.Add(objParts);
            return objParts;
        }

        /// <summary>
        /// A list of the model's choices at listPath (or of items) whose pick goes to selectedPath;
        /// only a pick is written back, never a selection the list cleared while its items changed.
        /// </summary>
        internal static ListBox List(string listPath, string selectedPath, string displayPath, System.Collections.IEnumerable items = null)
        {
            ListBox objList = new ListBox { DisplayMemberPath = displayPath, ItemsSource = items };
            if (items == null)
            {
                objList.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(listPath));
            }
            return Picked(objList, Selector.SelectedItemProperty, selectedPath);
        }

        /// <summary>
        /// Actions shown by their texts; the picked one goes to SelectedProfileAction.
        /// </summary>
        internal static ListBox Actions(InterDevice_ProfileNavigationAssignment[] actions)
        {
            ListBox objList = new ListBox { DisplayMemberPath = "Value", SelectedValuePath = "Key", ItemsSource = ActionItems(actions) };
            return Picked(objList, Selector.SelectedValueProperty, "SelectedProfileAction");
        }

        internal static Dictionary<InterDevice_ProfileNavigationAssignment, string> ActionItems(InterDevice_ProfileNavigationAssignment[] actions)
        {
            return actions.ToDictionary(a => a, a => a.GetLocalizedValue());
        }

        internal static CheckBox Check(string text, string path, object source = null)
        {
            CheckBox objCheck = new CheckBox { Content = text };
            objCheck.SetBinding(ToggleButton.IsCheckedProperty, source == null ? new Binding(path) : new Binding(path) { Source = source });
            return objCheck;
        }

        internal static TextBox Box(string path, object source = null)
        {
            TextBox objBox = new TextBox();
            Binding objBinding = new Binding(path) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            if (source != null)
            {
                objBinding.Source = source;
            }
            objBox.SetBinding(TextBox.TextProperty, objBinding);
            return objBox;
        }

        private static ListBox Picked(ListBox list, DependencyProperty property, string selectedPath)
        {
            list.SetBinding(property, new Binding(selectedPath) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.Explicit });
            list.SelectionChanged += (sender, e) =>
            {
                if (e.AddedItems.Count > 0)
                {
                    list.GetBindingExpression(property)?.UpdateSource();
                }
            };
            return list;
        }
    }

    /// <summary>
    /// A custom DPI: X, Y and whether they are set separately. Each set raises PropertyChanged,
    /// also when the value is the same.
    /// </summary>
    public class MouseDPIModel : Ixtelin.Synapse3.Model.NotifyBase
    {
        private int x;
        private int y;
        private bool isXYSensitivity;

        public int X
        {
            get
            {
                return x;
            }

            set
            {
                x = value;
                OnPropertyChanged();
            }
        }

        public int Y
        {
            get
            {
                return y;
            }

            set
            {
                y = value;
                OnPropertyChanged();
            }
        }

        public bool IsXYSensitivity
        {
            get
            {
                return isXYSensitivity;
            }

            set
            {
                isXYSensitivity = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Shows the values of a sensitivity stage (none for null).
        /// </summary>
        internal void Show(Ixtelin.Synapse3.Model.SensitivityStage stage)
        {
            if (stage != null)
            {
                IsXYSensitivity = stage.IsXYSensitivityEnabled;
                X = stage.XValue;
                Y = stage.YValue;
            }
        }

        /// <summary>
        /// Writes each edit back to the stage the editor shows, so the model tells an edited DPI
        /// apart.
        /// </summary>
        internal void Follow(System.Func<Ixtelin.Synapse3.Model.SensitivityStage> stage)
        {
            PropertyChanged += (sender, e) =>
            {
                Ixtelin.Synapse3.Model.SensitivityStage objStage = stage();
                if (objStage == null)
                {
                    return;
                }
                switch (e.PropertyName)
                {
                    case nameof(IsXYSensitivity):
                        objStage.IsXYSensitivityEnabled = IsXYSensitivity;
                        break;
                    case nameof(X):
                        objStage.XValue = X;
                        break;
                    case nameof(Y):
                        objStage.YValue = Y;
                        break;
                }
            };
        }
    }

    /// <summary>
    /// Keyboard function editor: a StackPanel holding the recorded key (TextBlock txtKeyCode,
    /// bound two-way to the model's RebindKeyTo).
    /// </summary>
    public class KeyboardFunction : UserControl, BtnAssignmentScreenInterface
    {
        private readonly TextBlock txtKeyCode = new TextBlock { Focusable = true };

        public KeyboardFunction()
        {
            txtKeyCode.SetBinding(TextBlock.TextProperty, new Binding("RebindKeyTo") { Mode = BindingMode.TwoWay });
            StackPanel objPanel = new StackPanel();
            NameScope.SetNameScope(objPanel, new NameScope());
            objPanel.Children.Add(txtKeyCode);
            objPanel.RegisterName("txtKeyCode", txtKeyCode);
            Content = objPanel;
        }

        /// <summary>
        /// Gives the key field the keyboard focus.
        /// </summary>
        public void SetFocus()
        {
            Keyboard.Focus(txtKeyCode);
        }
    }

    /// <summary>
    /// Text function editor: a text box bound to the model's TextValue.
    /// </summary>
    public class TextFunction : UserControl, BtnAssignmentScreenInterface
    {
        private readonly TextBox txtText = new TextBox();

        public TextFunction()
        {
            txtText.SetBinding(TextBox.TextProperty, new Binding("TextValue") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            Content = txtText;
        }

        public bool IsTextBoxFocused()
        {
            return txtText.IsKeyboardFocused;
        }
    }

    /// <summary>
    /// Launch program editor: a program or a website (SelectedProgram / SelectedWebsite). The
    /// program is picked with Browse (full path into ProgramPath and FileName); the website box is
    /// bound to SiteAddress.
    /// </summary>
    public class LaunchProgram : UserControl, BtnAssignmentScreenInterface
    {
        private readonly TextBox txtWebsite = new TextBox();

        public LaunchProgram()
        {
            RadioButton rdoProgram = new RadioButton { Content = "Program" };
            rdoProgram.SetBinding(ToggleButton.IsCheckedProperty, new Binding("SelectedProgram"));
            TextBlock txtProgram = new TextBlock();
            txtProgram.SetBinding(TextBlock.TextProperty, new Binding("ProgramPath"));
            Button btnBrowse = new Button { Content = "Browse" };
            btnBrowse.Click += BtnBrowse_Click;
            RadioButton rdoWebsite = new RadioButton { Content = "Website" };
            rdoWebsite.SetBinding(ToggleButton.IsCheckedProperty, new Binding("SelectedWebsite"));
            txtWebsite.SetBinding(TextBox.TextProperty, new Binding("SiteAddress") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            StackPanel objPanel = new StackPanel();
            foreach (UIElement objChild in new UIElement[] { rdoProgram, txtProgram, btnBrowse, rdoWebsite, txtWebsite })
            {
                objPanel.Children.Add(objChild);
            }
            Content = objPanel;
        }

        /// <summary>
        /// Picks a program file; it becomes the model's program and the program is chosen.
        /// </summary>
        private void BtnBrowse_Click(object sender, RoutedEventArgs e)
        {
            Ixtelin.Synapse3.Model.LaunchProgramsModel objModel = DataContext as Ixtelin.Synapse3.Model.LaunchProgramsModel;
            Microsoft.Win32.OpenFileDialog objDialog = new Microsoft.Win32.OpenFileDialog { Filter = "Programs (*.exe)|*.exe" };
            if (objModel != null && objDialog.ShowDialog() == true)
            {
                objModel.FileName = objDialog.FileName;
                objModel.ProgramPath = objDialog.FileName;
                objModel.SelectedProgram = true;
            }
        }

        public bool IsWebsiteBoxFocused()
        {
            return txtWebsite.IsKeyboardFocused;
        }
    }

    /// <summary>
    /// Keeps the key text assigned to each button and layer, and the key being recorded.
    /// </summary>
    public class KeyboardFunctionCommon
    {
        private readonly Action enableCancelSave;
        private readonly Action disableCancelSave;
        private readonly Dictionary<string, string> keyTexts = new Dictionary<string, string>();
        private string currentButton;
        private string recordedKey;

        public KeyboardFunctionCommon(Action enableCancelSave, Action disableCancelSave)
        {
            this.enableCancelSave = enableCancelSave;
            this.disableCancelSave = disableCancelSave;
        }

        /// <summary>
        /// Key text stored for the button and layer ("" if none); starts editing that button.
        /// </summary>
        public string GetKeyboardFunctionAssignmentValue(ButtonKeyAssignment assignment)
        {
            currentButton = GetKey(assignment.ButtonKey, assignment.IsHyperShift);
            recordedKey = null;
            string keyText;
            return keyTexts.TryGetValue(currentButton, out keyText) ? keyText : string.Empty;
        }

        /// <summary>
        /// Stores the key text of a loaded keyboard mapping for the button on the mapping's layer.
        /// </summary>
        public void SetKeyboardFunctionAssignmentValue(Mapping mapping, string keyText, string buttonKey)
        {
            keyTexts[GetKey(buttonKey, mapping.IsHyperShift)] = keyText;
        }

        /// <summary>
        /// Takes the recorded key text; save and cancel follow whether there is one.
        /// </summary>
        public void SetTextBoxKey(string keyText)
        {
            recordedKey = keyText;
            if (string.IsNullOrEmpty(keyText))
            {
                disableCancelSave();
            }
            else
            {
                enableCancelSave();
            }
        }

        /// <summary>
        /// Called when the mapping is saved: the recorded key text becomes the edited button's.
        /// </summary>
        public void UpdateKeyboardFunctionMapping(Mapping mapping)
        {
            if (currentButton != null && !string.IsNullOrEmpty(recordedKey))
            {
                keyTexts[currentButton] = recordedKey;
            }
        }

        /// <summary>
        /// Recording is the stand-in editor's only input, so it is selected once a button is edited.
        /// </summary>
        public bool IsKeyRecordingSelected()
        {
            return currentButton != null;
        }

        private static string GetKey(string buttonKey, bool isHyperShift)
        {
            return buttonKey + (isHyperShift ? "|HyperShift" : string.Empty);
        }
    }

    /// <summary>
    /// Key texts of mappings.
    /// </summary>
    public class KeyHelper : IDisposable
    {
        /// <summary>
        /// The mapping's input key as text; mappings of the same key give the same text.
        /// </summary>
        public string GetKeyText(Mapping mapping)
        {
            return mapping == null ? string.Empty : Convert.ToString(mapping.MouseInput) + "|" + Convert.ToString(mapping.DKMInput);
        }

        public void Dispose()
        {
        }
    }
}
namespace Ixtelin.Synapse3.ButtonAssignmentFunctionHelper
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.Model;

    public static class ButtonAssignmentFunctionHelper
    {
        /// <summary>
        /// True when both models exist and differ.
        /// </summary>
        public static bool IsButtonAssignmentValueChanged(IBaseModel current, IBaseModel old)
        {
            return current != null && old != null && !current.Compare(old);
        }

        /// <summary>
        /// True when there is a button and an assignment to save on it.
        /// </summary>
        public static bool ValidateChangeInAssignment(ButtonModel button, IBaseModel assignment)
        {
            return button != null && assignment != null;
        }

        /// <summary>
        /// Removes the macro and lighting functions when their host module (plug-in type 21 and
        /// RGB in UtilityFunctions.pluginListDictionary) is not installed.
        /// </summary>
        public static void HideFunctionBasedOnModulesInstalled(ObservableCollection<ButtonGroup> groups)
        {
            bool isMacroInstalled = UtilityFunctions.pluginListDictionary.Any(p => p.Value == (int)PluginEngine.Enums.PluginType.Macro);
            bool isLightingInstalled = UtilityFunctions.pluginListDictionary.Any(p => p.Value == (int)PluginEngine.Enums.PluginType.RGB);
            foreach (ButtonModel objButton in groups.SelectMany(g => g.ButtonList))
            {
                foreach (AssignmentFunctions objFunction in objButton.FunctionList.Where(f => (!isMacroInstalled && f.FunctionKey == "MACRO") || (!isLightingInstalled && f.FunctionKey == "SWITCH LIGHTING")).ToList())
                {
                    objButton.FunctionList.Remove(objFunction);
                }
            }
        }
    }
}
namespace Ixtelin.Synapse3.SwitchProfile
{
    using System;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.Model;

    public static class SwitchProfileHelper
    {
        /// <summary>
        /// The switch-profile assignment of a button as the editor reads it: the action's text for a
        /// navigation, "name|profile id[|lightpac guid]" for a switch to a profile, "" for none.
        /// </summary>
        public static string GetAssignmentFromSwitchProfileButtonModel(ButtonModel button)
        {
            SwitchProfileModel objModel = button?.ButtonAssignmentModel as SwitchProfileModel;
            if (objModel == null || (int)objModel.SelectedProfileAction == -1)
            {
                return string.Empty;
            }
            InterDevice_ProfileNavigationAssignment action = objModel.SelectedProfileAction;
            if (action != InterDevice_ProfileNavigationAssignment.SwitchProfile && action != InterDevice_ProfileNavigationAssignment.SwitchBaseProfile && action != InterDevice_ProfileNavigationAssignment.Profile_SwitchProfile)
            {
                return UtilityFunctions.GetLocalizedValue(action);
            }
            if (objModel.SelectedProfile == null)
            {
                return string.Empty;
            }
            string value = objModel.SelectedProfile.Name + "|" + objModel.SelectedProfile.ProfileId;
            if (objModel.SwitchLightpacsProfile && objModel.SelectedLightPac != null)
            {
                value += "|" + objModel.SelectedLightPac.Guid;
            }
            return value;
        }
    }
}
namespace Ixtelin.Synapse3.InterdeviceControl
{
    using System.Collections.ObjectModel;
    using Contract.Common;
    using Ixtelin.Synapse3.Common;

    public static class InterdeviceHelper
    {
        /// <summary>
        /// The plugged devices as inter-device targets, without the current device unless asked.
        /// </summary>
        public static ObservableCollection<ConnectedDevice> GetConnectedDevices(bool includeCurrentDevice)
        {
            ApplicationSetting objSetting = ApplicationSetting.GetApplicationSettingInstance();
            ObservableCollection<ConnectedDevice> devices = new ObservableCollection<ConnectedDevice>();
            foreach (DeviceInfo objDevice in objSetting.PlugedDevices)
            {
                if (includeCurrentDevice || objSetting.CurrentDevice == null || objDevice.Handle != objSetting.CurrentDevice.Handle)
                {
                    devices.Add(new ConnectedDevice { Device = UtilityFunctions.ConvertDevice(objDevice), Enabled = true });
                }
            }
            return devices;
        }
    }
}
