/*
 * This code backs a WPF control that edits what a mouse button does. When a sensitivity type is
 * picked, it builds a test mapping to decide whether the on-the-fly panel and the invalid-function
 * message are shown. The GetSetObjIBaseModel setter copies each incoming model into a new instance
 * of the same concrete type and rebinds the assignment panel to it. When a macro is created, its
 * handler writes the macro into the device's stored mapping for the focused button. The close
 * handler compares the edited model with oldButtonActionBaseModel and either asks to save or
 * clears all editing state and unfocuses the button.
 */
using Contract.Common;
using Contract.MacroLib;
using Contract.MappingsLib;
using Gma.System.MouseKeyHook;
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.Mouse;
using Ixtelin.Synapse3.SwitchProfile;
using Ixtelin.Synapse3.ProfileControl;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ixtelin.Mouse.UI
{
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region Events Specific to Sensitivity Assignment

        /// <summary>
        /// Acts only on "SelectedType" changes. Every branch casts GetSetObjIBaseModel to
        /// SensitivityModel, so the current assignment model must be a SensitivityModel while this
        /// handler is attached.
        /// </summary>
        private void SensitivityModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

            if (e.PropertyName == "SelectedType")
            {
                // Changing the sensitivity type counts as an edit, so the cancel and save buttons
                // become usable.
                EnableCancelSaveButton();
                // The message is hidden first, so it shows only when the newly chosen type fails
                // the check at the end of this handler.
                InvalidOBMFunctionMsg.Visibility = System.Windows.Visibility.Collapsed;
                // Compares the displayed type name with the localized name of OTF, so the check
                // works in whichever language the UI is using.
                if (((Ixtelin.Synapse3.Model.SensitivityModel)this.GetSetObjIBaseModel).SelectedType.Type == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.OTF))
                {
                    onthefly.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    onthefly.Visibility = System.Windows.Visibility.Collapsed;
                }
                // This mapping only feeds the validity check below. It is not stored or sent
                // anywhere.
                Mapping objMapping = new Mapping() { MappingGroup = MappingGroup.Sensitivity };
                // Maps the type id to an assignment: 0 Reset, 1 Increase, 2 Decrease, 3 OTF, 4
                // LeaveWhileHold, 5 CursorAdvance. Any other id leaves SensitivityAssignment at
                // whatever value SensitivityGroup starts with.
                if (((Ixtelin.Synapse3.Model.SensitivityModel)this.GetSetObjIBaseModel).SelectedType.TypeId == 0)
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Reset;
                }
                else if (((Ixtelin.Synapse3.Model.SensitivityModel)this.GetSetObjIBaseModel).SelectedType.TypeId == 1)
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Increase;
                }
                else if (((Ixtelin.Synapse3.Model.SensitivityModel)this.GetSetObjIBaseModel).SelectedType.TypeId == 2)
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Decrease;
                }
                else if (((Ixtelin.Synapse3.Model.SensitivityModel)this.GetSetObjIBaseModel).SelectedType.TypeId == 3)
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.OTF;
                }
                else if (((Ixtelin.Synapse3.Model.SensitivityModel)this.GetSetObjIBaseModel).SelectedType.TypeId == 4)
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.LeaveWhileHold;
                }
                else if (((Ixtelin.Synapse3.Model.SensitivityModel)this.GetSetObjIBaseModel).SelectedType.TypeId == 5)
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.CursorAdvance;
                }
                Ixtelin.Synapse3.Model.ButtonModel objButtonModel =
                    objMouseVM.SelectedProfile.GetSetButtonGroup.SelectMany(x => x.ButtonList).Where(key => key.IsFocused).FirstOrDefault();
                // For example, with type id 3 the mapping carries OTF. If IsValidExtension rejects
                // it, the OTF panel and the invalid-function message are both visible.
                if (!UtilityFunctions.IsValidExtension(objMapping))
                {
                    this.InvalidOBMFunctionMsg.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        #endregion

        #region Events of List Box 
        /// <summary>
        /// Scrolls the list by the raw wheel delta. A typical downward notch has Delta -120, so the
        /// vertical offset grows by 120.
        /// </summary>
        private void listScroller_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer sc = (ScrollViewer)sender;
            sc.ScrollToVerticalOffset(sc.VerticalOffset - e.Delta);
            // Marking the event handled stops the ScrollViewer's own wheel handling, so each notch
            // scrolls only once.
            e.Handled = true;
        }
        #endregion

        /// <summary>
        /// The getter returns the working model that the assignment panel edits. The setter never
        /// keeps the passed object itself; it builds a new one.
        /// </summary>
        public IBaseModel GetSetObjIBaseModel
        {
            get
            {
                return getSetObjIBaseModel;
            }
            set
            {
                // Matching uses the exact runtime type, so a subclass of a listed model matches no
                // branch. In that case the previous working model stays in place but is still
                // rebound below. A null value throws at GetType.
                if (value.GetType() == typeof(DefaultModel))
                {
                    // Only DefaultKey is carried over for a default assignment.
                    this.getSetObjIBaseModel = new DefaultModel();
                    ((DefaultModel)this.getSetObjIBaseModel).DefaultKey = ((DefaultModel)value).DefaultKey;
                }
                else if (value.GetType() == typeof(KeyboardFunctionModel))
                {
                    // Keeps the rebound key and the turbo setting. Only these two properties are
                    // copied.
                    this.getSetObjIBaseModel = new KeyboardFunctionModel();
                    ((KeyboardFunctionModel)this.getSetObjIBaseModel).RebindKeyTo = ((KeyboardFunctionModel)value).RebindKeyTo;
                    ((KeyboardFunctionModel)this.getSetObjIBaseModel).TurboMode = ((KeyboardFunctionModel)value).TurboMode;
                }
                else if (value.GetType() == typeof(TextFunctionModel))
                {
                    this.getSetObjIBaseModel = new TextFunctionModel();
                    ((TextFunctionModel)this.getSetObjIBaseModel).TextValue = ((TextFunctionModel)value).TextValue;
                }
                else if (value.GetType() == typeof(MouseFunctionModel))
                {
                    this.getSetObjIBaseModel = new MouseFunctionModel();
                    ((MouseFunctionModel)this.getSetObjIBaseModel).Functions = ((MouseFunctionModel)value).Functions;
                    ((MouseFunctionModel)this.getSetObjIBaseModel).SelectedFunction = ((MouseFunctionModel)value).SelectedFunction;
                }
                else if (value.GetType() == typeof(SensitivityModel))
                {
                    // The Stage values are written one by one into the new model's own Stage
                    // rather than replacing Stage itself. The type list, the selected type and the
                    // stage list are assigned as they are.
                    this.getSetObjIBaseModel = new SensitivityModel(false);
                    ((SensitivityModel)this.getSetObjIBaseModel).SensitivityTypes = ((SensitivityModel)value).SensitivityTypes;
                    ((SensitivityModel)this.getSetObjIBaseModel).SelectedType = ((SensitivityModel)value).SelectedType;
                    ((SensitivityModel)this.getSetObjIBaseModel).Stage.IsXYSensitivityEnabled = ((SensitivityModel)value).Stage.IsXYSensitivityEnabled;
                    ((SensitivityModel)this.getSetObjIBaseModel).Stage.XValue = ((SensitivityModel)value).Stage.XValue;
                    ((SensitivityModel)this.getSetObjIBaseModel).Stage.YValue = ((SensitivityModel)value).Stage.YValue;
                    ((SensitivityModel)this.getSetObjIBaseModel).SensitivityStages = ((SensitivityModel)value).SensitivityStages;
                }
                else if (value.GetType() == typeof(MacrosConfigrationModel))
                {
                    // This is the only branch in the setter that subscribes a handler. Macro edits
                    // on the new instance reach MacroModel_PropertyChanged, which saves newly
                    // created macros and picks a playback option when the macro selection changes.
                    this.getSetObjIBaseModel = new MacrosConfigrationModel();
                    ((MacrosConfigrationModel)this.getSetObjIBaseModel).PlaybackOptions = ((MacrosConfigrationModel)value).PlaybackOptions;
                    ((MacrosConfigrationModel)this.getSetObjIBaseModel).SelectedPlybackOption = ((MacrosConfigrationModel)value).SelectedPlybackOption;
                    ((MacrosConfigrationModel)this.getSetObjIBaseModel).SelectedMacro = ((MacrosConfigrationModel)value).SelectedMacro;
                    ((MacrosConfigrationModel)this.getSetObjIBaseModel).AvailableMacros = ((MacrosConfigrationModel)value).AvailableMacros;
                    ((MacrosConfigrationModel)this.getSetObjIBaseModel).RepeatCount = ((MacrosConfigrationModel)value).RepeatCount;
                    ((MacrosConfigrationModel)this.getSetObjIBaseModel).PropertyChanged += MacroModel_PropertyChanged;
                }
                else if (value.GetType() == typeof(LaunchProgramsModel))
                {
                    this.getSetObjIBaseModel = new LaunchProgramsModel();
                    ((LaunchProgramsModel)this.getSetObjIBaseModel).ProgramPath = ((LaunchProgramsModel)value).ProgramPath;
                    ((LaunchProgramsModel)this.getSetObjIBaseModel).SiteAddress = ((LaunchProgramsModel)value).SiteAddress;
                    ((LaunchProgramsModel)this.getSetObjIBaseModel).SelectedProgram = ((LaunchProgramsModel)value).SelectedProgram;
                    ((LaunchProgramsModel)this.getSetObjIBaseModel).SelectedWebsite = ((LaunchProgramsModel)value).SelectedWebsite;
                }
                else if (value.GetType() == typeof(MultimediaModel))
                {
                    this.getSetObjIBaseModel = new MultimediaModel();
                    ((MultimediaModel)this.getSetObjIBaseModel).MultimediaFunctions = ((MultimediaModel)value).MultimediaFunctions;
                    ((MultimediaModel)this.getSetObjIBaseModel).SelectedFunction = ((MultimediaModel)value).SelectedFunction;
                }
                else if (value.GetType() == typeof(Windows8CharmsModel))
                {
                    this.getSetObjIBaseModel = new Windows8CharmsModel();
                    ((Windows8CharmsModel)this.getSetObjIBaseModel).CharmsList = ((Windows8CharmsModel)value).CharmsList;
                    ((Windows8CharmsModel)this.getSetObjIBaseModel).SelectedCharm = ((Windows8CharmsModel)value).SelectedCharm;
                }
                else if (value.GetType() == typeof(WindowsShortcutsModel))
                {
                    this.getSetObjIBaseModel = new WindowsShortcutsModel();
                    ((WindowsShortcutsModel)this.getSetObjIBaseModel).ShortcutsList = ((WindowsShortcutsModel)value).ShortcutsList;
                    ((WindowsShortcutsModel)this.getSetObjIBaseModel).SelectedShortcut = ((WindowsShortcutsModel)value).SelectedShortcut;
                }
                else if (value.GetType() == typeof(SwitchProfileModel))
                {
                    this.getSetObjIBaseModel = new SwitchProfileModel();
                    ((SwitchProfileModel)this.getSetObjIBaseModel).AllProfiles = ((SwitchProfileModel)value).AllProfiles;
                    ((SwitchProfileModel)this.getSetObjIBaseModel).SelectedProfile = ((SwitchProfileModel)value).SelectedProfile;
                    ((SwitchProfileModel)this.getSetObjIBaseModel).SelectedProfileAction = ((SwitchProfileModel)value).SelectedProfileAction;
                    ((SwitchProfileModel)this.getSetObjIBaseModel).SelectedLightPac = ((SwitchProfileModel)value).SelectedLightPac;
                    ((SwitchProfileModel)this.getSetObjIBaseModel).SwitchLightpacsProfile = ((SwitchProfileModel)value).SwitchLightpacsProfile;
                }
                else if (value.GetType() == typeof(SwitchLightingModel))
                {
                    this.getSetObjIBaseModel = new SwitchLightingModel();
                    ((SwitchLightingModel)this.getSetObjIBaseModel).AllLightpacs = ((SwitchLightingModel)value).AllLightpacs;
                    ((SwitchLightingModel)this.getSetObjIBaseModel).SelectedLightpac = ((SwitchLightingModel)value).SelectedLightpac;
                }
                else if (value.GetType() == typeof(DisableModel))
                {
                    // A disabled assignment carries no settings, so a bare instance is enough.
                    this.getSetObjIBaseModel = new DisableModel();
                }
                else if (value.GetType() == typeof(HypershiftModel))
                {
                    // Hypershift likewise has nothing to copy.
                    this.getSetObjIBaseModel = new HypershiftModel();
                }
                else if (value.GetType() == typeof(InterdeviceModel))
                {
                    // Copies every interdevice setting listed here, including its nested
                    // sensitivity model and option lists, onto a newly built instance.
                    this.getSetObjIBaseModel = new InterdeviceModel(false);
                    ((InterdeviceModel)this.getSetObjIBaseModel).ConnectedDevices = ((InterdeviceModel)value).ConnectedDevices;
                    ((InterdeviceModel)this.getSetObjIBaseModel).SelectedDevice = ((InterdeviceModel)value).SelectedDevice;
                    ((InterdeviceModel)this.getSetObjIBaseModel).IsSelectedDeviceMapped = ((InterdeviceModel)value).IsSelectedDeviceMapped;
                    ((InterdeviceModel)this.getSetObjIBaseModel).SelectedProfile = ((InterdeviceModel)value).SelectedProfile;
                    ((InterdeviceModel)this.getSetObjIBaseModel).DeviceProfiles = ((InterdeviceModel)value).DeviceProfiles;
                    ((InterdeviceModel)this.getSetObjIBaseModel).KeyMappingProfiles = ((InterdeviceModel)value).KeyMappingProfiles;
                    ((InterdeviceModel)this.getSetObjIBaseModel).SelectedKeyMappingProfile = ((InterdeviceModel)value).SelectedKeyMappingProfile;
                    ((InterdeviceModel)this.getSetObjIBaseModel).ObjSensitivityModel = ((InterdeviceModel)value).ObjSensitivityModel;
                    ((InterdeviceModel)this.getSetObjIBaseModel).SelectedOption = ((InterdeviceModel)value).SelectedOption;
                    ((InterdeviceModel)this.getSetObjIBaseModel).ValuesToBeLoaded = ((InterdeviceModel)value).ValuesToBeLoaded;
                    ((InterdeviceModel)this.getSetObjIBaseModel).SelectedProfileAction = ((InterdeviceModel)value).SelectedProfileAction;
                    ((InterdeviceModel)this.getSetObjIBaseModel).SelectedLightPac = ((InterdeviceModel)value).SelectedLightPac;
                    ((InterdeviceModel)this.getSetObjIBaseModel).ShowKeymaps = ((InterdeviceModel)value).ShowKeymaps;
                    ((InterdeviceModel)this.getSetObjIBaseModel).SwitchLightpacsProfile = ((InterdeviceModel)value).SwitchLightpacsProfile;
                    ((InterdeviceModel)this.getSetObjIBaseModel).SwitchLightpacsKeymap = ((InterdeviceModel)value).SwitchLightpacsKeymap;
                    ((InterdeviceModel)this.getSetObjIBaseModel).Options = ((InterdeviceModel)value).Options;

                }

                // Rebinding is skipped when the panel is null. Otherwise the panel shows the new
                // instance, because the old one is no longer referenced by this control.
                if (this.ButtonAssignmentContent != null)
                {
                    this.ButtonAssignmentContent.DataContext = this.GetSetObjIBaseModel;
                }
            }
        }

        /// <summary>
        /// Handles two changes. "NewMacro" stores the new macro on the focused button's device
        /// mapping. "SelectedMacro" refreshes playback settings and picks a default playback
        /// option.
        /// </summary>
        private void MacroModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "NewMacro")
            {


                // The mapping list is read fresh for the current device each time, replacing
                // whatever objKeyMappingList held before.
                DeviceInfo device = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice;
                objKeyMappingList = objMappingClient.GetByDeviceHandle(device.Handle);

                ObservableCollection<ButtonGroup> definations = ((Ixtelin.Synapse3.Advanced.ViewModel.MouseVM) this.DataContext).SelectedProfile.GetSetButtonGroup;
                // Each loop pass overwrites this value with FirstOrDefault. With groups present
                // but none focused, it ends as null. With no groups at all, it stays this fresh
                // ButtonModel.
                ButtonModel selectedButton = new ButtonModel();
                foreach (ButtonGroup objGroup in objMouseVM.SelectedProfile.GetSetButtonGroup)
                {
                    selectedButton = objGroup.ButtonList.Where(obj => obj.IsFocused == true).FirstOrDefault();
                    if (selectedButton != null)
                    {
                        break;
                    }
                }

                // Stays empty when no button is found or its key matches none of the cases below.
                // In that case the mapping search only finds a mapping whose input text is empty.
                string hardwareKey = string.Empty;
                if (selectedButton != null)
                {
                    // Spaces are removed from the displayed key before each comparison with a
                    // ButtonKeyType string. The first match decides the hardware key.
                    if (selectedButton.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.BUTTON_1))
                    {
                        hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_LEFT);
                    }
                    else if (selectedButton.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.BUTTON_2))
                    {
                        hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_RIGHT);
                    }
                    else if (selectedButton.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.BUTTON_3))
                    {
                        hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_MIDDLE);
                    }
                    else if (selectedButton.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.BUTTON_4))
                    {
                        hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_4);
                    }
                    else if (selectedButton.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.BUTTON_5))
                    {
                        hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_5);
                    }
                    else if (selectedButton.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.BUTTON_6))
                    {
                        hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_6);
                    }
                    else if (selectedButton.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.BUTTON_7))
                    {
                        hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_7);
                    }
                    else if (selectedButton.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.BUTTON_8))
                    {
                        hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_8);
                    }
                    else if (selectedButton.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.BUTTON_SCROLLRIGHT))
                    {
                        hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_SCROLL_RIGHT);
                    }
                    else if (selectedButton.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.BUTTON_SCROLLLEFT))
                    {
                        hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_SCROLL_LEFT);
                    }
                    else if (selectedButton.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.BUTTON_SCROLLUPDOWN))
                    {
                        hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_SCROLL_UP_DOWN);
                    }
                    else if (selectedButton.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.LEFT_CLICK))
                    {
                        // The LEFT_CLICK and RIGHT_CLICK display keys resolve to the same hardware
                        // keys as BUTTON_1 and BUTTON_2.
                        hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_LEFT);
                    }
                    else if (selectedButton.ButtonKey.Replace(" ", "") == UtilityFunctions.GetStringValue(ButtonKeyType.RIGHT_CLICK))
                    {
                        hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_RIGHT);
                    }
                }

                // Takes the first mapping whose mouse input or DKM input text equals the hardware
                // key and whose hyper-shift flag equals the dual-mode toggle. The normal and
                // hyper-shift layers of one button are therefore edited separately.
                Mapping mapping = objKeyMappingList.MappingList.FirstOrDefault(p => (p.MouseInput.ToString().Equals(hardwareKey) ||
                                                                                                 p.DKMInput.ToString().Equals(hardwareKey)) && p.IsHyperShift.Equals(btnDualModeToggle.IsChecked) );
                // When nothing matches, the list is still written back unchanged by the Set call
                // below.
                if (mapping != null)
                {
                    // The mapping stops being a default and becomes a macro mapping. A new
                    // MacroGroup drops any earlier macro settings on it.
                    mapping.IsDefault = false;
                    mapping.MappingGroup = MappingGroup.Macro;
                    mapping.MacroGroup = new MacroGroup();
                    mapping.MacroGroup.Id = ((MacrosConfigrationModel)sender).NewMacro.Guid;
                    // A newly created macro always starts with the TriggerRelease playback option,
                    // whatever is selected in the model.
                    mapping.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.TriggerRelease;

                    // Convert.ToBoolean turns an unset toggle value into false, so the flag is set
                    // only when the toggle is definitely on.
                    if (Convert.ToBoolean(btnDualModeToggle.IsChecked))
                    {
                        mapping.IsHyperShift = true;
                    }
                }
                // The whole device list is written back in one call, not just the edited mapping.
                this.objMappingClient.Set(objKeyMappingList);
            }
            else if (e.PropertyName == "SelectedMacro")
            {

                // Playback settings are updated for the chosen macro before the selected option is
                // replaced below.
                UpdateMacroPlaybackSettings(((MacrosConfigrationModel)sender).SelectedMacro, ((MacrosConfigrationModel)sender).PlaybackOptions);
                // Dynamic macros get the option whose Id is 4, or null if the list has none. Other
                // macros get the first option, so PlaybackOptions must not be empty.
                if (((MacrosConfigrationModel)sender).SelectedMacro.Type == MacroType.Dynamic)
                {
                    ((MacrosConfigrationModel)sender).SelectedPlybackOption = ((MacrosConfigrationModel)sender).PlaybackOptions.Where(p => p.Id == 4).FirstOrDefault();
                }
                else
                {
                    ((MacrosConfigrationModel)sender).SelectedPlybackOption = ((MacrosConfigrationModel)sender).PlaybackOptions[0];
                }
            }
        }


        /// <summary>
        /// Event to close button mapping control
        /// Event captured from Button Mapping Control / Macro Control
        /// Show message if current hotspot has any modification for save changes
        /// Then close the Button Mapping Control control otherwise close the Button Mapping Control control and Macro control (if opened)
        /// </summary>
        /// <param name="sender">
        /// The Source of the event
        /// </param>
        /// <param name="e">
        /// The Arguments received with the event
        /// </param>
        private void btnCloseActionPanel_Click(object sender, RoutedEventArgs e)
        {
            // check if any change present in current configurtion
            if (ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(this.getSetObjIBaseModel, this.oldButtonActionBaseModel))
            {
                // Only the save prompt runs here. The panel stays open and the edited and baseline
                // models are kept so the prompt can still use them.
                this.ShowSaveRemappedWindow();
            }
            //if no further change on this screen then close it
            else
            {
                // Remove Hooks on sensitivity screen and macro screen
                RemoveHooks();
                // ...Cleanup
                this.getSetObjIBaseModel = null;
                // Clearing the baseline together with the working model means the next comparison
                // starts from whatever model is loaded next.
                this.oldButtonActionBaseModel = null;
                this.lastSelectedButtonModel = null;

                // Uses the same search as the macro handler: the first focused button across all
                // groups, or null if none is focused.
                Ixtelin.Synapse3.Model.ButtonModel focusedButton = null;
                foreach (Ixtelin.Synapse3.Model.ButtonGroup objGroup in objMouseVM.SelectedProfile.GetSetButtonGroup)
                {
                    focusedButton = objGroup.ButtonList.Where(obj => obj.IsFocused == true).FirstOrDefault();
                    if (focusedButton != null)
                    {
                        break;
                    }
                }


                if (focusedButton != null)
                {
                    // Empty turbo models are filled in before rebinding, so the assignment display
                    // never gets a null turbo model.
                    if (focusedButton.TurboModeKeyboard == null)
                    {
                        focusedButton.TurboModeKeyboard = new TurboModeModel();
                    }
                    if (focusedButton.TurboModeMouse == null)
                    {
                        focusedButton.TurboModeMouse = new TurboModeModel();
                    }

                    // Unfocusing before UpdateAssignmentBinding lets the refreshed binding show
                    // the button in its normal state.
                    focusedButton.IsFocused = false;
                    this.objMouseTopViewControl.UpdateZIndex(null);
                    this.UpdateAssignmentBinding(focusedButton);

                }
                // Hides the panel when it is visible or a cancel of a remap is pending.
                // isCancelRemap is reset so that pending cancel is handled only once.
                if (((Ixtelin.Synapse3.Advanced.ViewModel.MouseVM)this.DataContext).GetMouse.IsButtonActionVisible || this.isCancelRemap)
                {
                    this.isCancelRemap = false;
                    ((Ixtelin.Synapse3.Advanced.ViewModel.MouseVM)this.DataContext).GetMouse.IsButtonActionVisible = false;
                    // Passes the view model's current list and action visibility flags, with
                    // action visibility already set to false, to hide the assignment panel.
                    UtilityFunctions.ShowHideButtonMapping(this.pnlButtonAssignments, false, ((Ixtelin.Synapse3.Advanced.ViewModel.MouseVM)this.DataContext).GetMouse.IsButtonListVisible, ((Ixtelin.Synapse3.Advanced.ViewModel.MouseVM)this.DataContext).GetMouse.IsButtonActionVisible, null, 227);
                }
            }
        }
   }
}
