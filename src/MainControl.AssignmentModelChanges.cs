/*
 * Responds to property changes in the assignment models for the mouse, lighting, macro,
 * profile-switch, Windows shortcut, multimedia, charm and inter-device actions, keeping the Save
 * and Cancel buttons and two warning panels in step with the user's choice. Each handler filters
 * on the changed property name and enables the buttons when a selection is edited. Most handlers
 * also build a Contract.MappingsLib.Mapping from the current selection and show
 * InvalidOBMFunctionMsg when UtilityFunctions.IsValid rejects it. They read the live model through
 * GetSetObjIBaseModel and cast it to their own model type, so that property must hold the matching
 * model before its handler can fire. The inter-device handler also copies the live model's state
 * into oldButtonActionBaseModel when the device collection changes, and shows or hides the
 * on-the-fly panel.
 */
using Ixtelin.Synapse3.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixtelin.Synapse3.Model;
using System.ComponentModel;
using Ixtelin.Synapse3.TurboMode;

namespace Ixtelin.Mouse.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface
    {
        #region private methods
        /// <summary>
        /// Handles inter-device model changes in two stages. The first stage picks a button action
        /// from the property name; an IsDevicesCollectionChanged event copies every listed property
        /// from GetSetObjIBaseModel into oldButtonActionBaseModel, so the two models share the same
        /// device, profile, keymap, sensitivity, option and lighting values. The second stage then
        /// runs for every event and recomputes the panels. The sender and both stored models must
        /// be InterdeviceModel instances, or the casts and the "as" dereferences throw.
        /// </summary>
        private void InterdeviceModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // These five property names only ever enable the buttons; none of them disables them.
            if (e.PropertyName == "IsSensitivityChanged"
                || e.PropertyName == "SelectedProfile"
                || e.PropertyName == "SelectedKeyMappingProfile"
                || e.PropertyName == "SwitchLightpacsProfile"
                || e.PropertyName == "SwitchLightpacsKeymap")
            {
                this.EnableCancelSaveButton();
            }
            else if (e.PropertyName == "SelectedLightPac")
            {
                // A lighting selection made while IsCallBackFromEdit is true comes from loading an
                // existing edit, so it does not count as a user change and the buttons keep their
                // current state.
                if (!(sender as InterdeviceModel).IsCallBackFromEdit)
                {
                    this.EnableCancelSaveButton();
                }
            }
            else if (e.PropertyName == "SelectedOption"
                || e.PropertyName == "SelectedProfileAction")
            {
                // The selected action is read for both SelectedOption and SelectedProfileAction
                // changes. If it is Minimum_Invalid_Value (-1), both buttons are disabled; any other
                // value enables them.
                if ((sender as InterdeviceModel).SelectedProfileAction != InterDevice_ProfileNavigationAssignment.Minimum_Invalid_Value)
                {
                    this.EnableCancelSaveButton();
                }
                else
                {
                    this.DisableCancelSaveButton();
                }
            }
            else if (e.PropertyName == "SelectedDevice")
            {
                // The buttons are disabled only when a device is selected and that device is not
                // enabled. A null device, or an enabled one, leaves the buttons as they were.
                if ((sender as InterdeviceModel).SelectedDevice != null && !(sender as InterdeviceModel).SelectedDevice.Enabled)
                {
                    this.DisableCancelSaveButton();
                }
            }
            else if (e.PropertyName == "IsDevicesCollectionChanged")
            {
                #region on the fly

                ((InterdeviceModel)this.oldButtonActionBaseModel).ConnectedDevices = ((InterdeviceModel)this.GetSetObjIBaseModel).ConnectedDevices;
                ((InterdeviceModel)this.oldButtonActionBaseModel).SelectedDevice = ((InterdeviceModel)this.GetSetObjIBaseModel).SelectedDevice;

                ((InterdeviceModel)this.oldButtonActionBaseModel).SelectedProfile = ((InterdeviceModel)this.GetSetObjIBaseModel).SelectedProfile;
                ((InterdeviceModel)this.oldButtonActionBaseModel).DeviceProfiles = ((InterdeviceModel)this.GetSetObjIBaseModel).DeviceProfiles;

                ((InterdeviceModel)this.oldButtonActionBaseModel).KeyMappingProfiles = ((InterdeviceModel)this.GetSetObjIBaseModel).KeyMappingProfiles;
                ((InterdeviceModel)this.oldButtonActionBaseModel).SelectedKeyMappingProfile = ((InterdeviceModel)this.GetSetObjIBaseModel).SelectedKeyMappingProfile;

                ((InterdeviceModel)this.oldButtonActionBaseModel).ObjSensitivityModel = ((InterdeviceModel)this.GetSetObjIBaseModel).ObjSensitivityModel;

                ((InterdeviceModel)this.oldButtonActionBaseModel).SelectedOption = ((InterdeviceModel)this.GetSetObjIBaseModel).SelectedOption;
                ((InterdeviceModel)this.oldButtonActionBaseModel).ValuesToBeLoaded = ((InterdeviceModel)this.GetSetObjIBaseModel).ValuesToBeLoaded;

                ((InterdeviceModel)this.oldButtonActionBaseModel).SelectedProfileAction = ((InterdeviceModel)this.GetSetObjIBaseModel).SelectedProfileAction;
                ((InterdeviceModel)this.oldButtonActionBaseModel).SelectedLightPac = ((InterdeviceModel)this.GetSetObjIBaseModel).SelectedLightPac;

                ((InterdeviceModel)this.oldButtonActionBaseModel).ShowKeymaps = ((InterdeviceModel)this.GetSetObjIBaseModel).ShowKeymaps;
                ((InterdeviceModel)this.oldButtonActionBaseModel).SwitchLightpacsProfile = ((InterdeviceModel)this.GetSetObjIBaseModel).SwitchLightpacsProfile;
                ((InterdeviceModel)this.oldButtonActionBaseModel).SwitchLightpacsKeymap = ((InterdeviceModel)this.GetSetObjIBaseModel).SwitchLightpacsKeymap;
                ((InterdeviceModel)this.oldButtonActionBaseModel).Options = ((InterdeviceModel)this.GetSetObjIBaseModel).Options;
                #endregion
            }

            // Every property change reaches this point, including names that no branch above
            // matched. Both panels are collapsed first and then shown again only if the current
            // state calls for it, so a stale panel never stays visible.
            onthefly.Visibility = Visibility.Collapsed;
            InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;

            // With no option selected, both panels stay collapsed.
            if ((sender as InterdeviceModel).SelectedOption != null)
            {
                // The option text is compared with an application resource string. The resource
                // must exist: TryFindResource returns null when a key is missing, and ToString on
                // that null would throw.
                if ((sender as InterdeviceModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                {
                    // The null-conditional chain makes a missing sensitivity model, selected type
                    // or type string compare as null, which never equals the resource text, so the
                    // panel stays collapsed. Both sides are upper-cased, making the match
                    // case-insensitive.
                    if ((sender as InterdeviceModel).ObjSensitivityModel?.SelectedType?.Type?.ToUpper() == Application.Current.TryFindResource("On_The_Fly_Sensitivity").ToString().ToUpper())
                    {
                        onthefly.Visibility = Visibility.Visible;
                    }
                }

                if (DeviceHelper.GetDeviceInstance(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).IsOBMSupported)
                {
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Validates a mouse-button assignment whenever SelectedFunction changes. The model in
        /// GetSetObjIBaseModel must be a MouseFunctionModel with a non-null SelectedFunction.
        /// </summary>
        private void MouseModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedFunction")
            {
                // Any new function counts as an edit, even one that turns out invalid below.
                this.EnableCancelSaveButton();

                // The panel is hidden before validation so that a valid choice clears a warning
                // left by an earlier invalid one.
                InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
                Contract.MappingsLib.Mapping mapping = new Contract.MappingsLib.Mapping() { MappingGroup = Contract.MappingsLib.MappingGroup.Mouse };
                // The turbo flag comes from the TurboModeControl's DataContext, so turbo state is
                // part of what gets validated. That DataContext must be a TurboModeModel.
                mapping.MouseGroup.TurboMode.IsTurbo = ((TurboModeModel)this.TurboModeControl.DataContext).IsEnabled;
                // Ids 0 to 9 map in order to the ten mouse assignments; for example, Id 3 becomes
                // Fourth_SideClick. Any other Id leaves MouseAssignment at whatever the new
                // Mapping already held.
                if (((MouseFunctionModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 0)
                    mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.LeftClick;
                else if (((MouseFunctionModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 1)
                    mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.RightClick;
                else if (((MouseFunctionModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 2)
                    mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.MiddleClick;
                else if (((MouseFunctionModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 3)
                    mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.Fourth_SideClick;
                else if (((MouseFunctionModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 4)
                    mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.Fifth_SideClick;
                else if (((MouseFunctionModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 5)
                    mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.ScrollClick;
                else if (((MouseFunctionModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 6)
                    mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.ScrollDown;
                else if (((MouseFunctionModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 7)
                    mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.ScrollUp;
                else if (((MouseFunctionModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 8)
                    mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.ScrollLeft;
                else if (((MouseFunctionModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 9)
                    mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.ScrollRight;

                // An assignment that fails validation keeps its selection and its enabled buttons;
                // only the warning panel appears.
                if (!UtilityFunctions.IsValid(mapping))
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Validates a lighting assignment when SelectedLightpac changes. The name is matched
        /// exactly and case-sensitively, so "SelectedLightPac", which the inter-device handler
        /// watches, is not caught here.
        /// </summary>
        private void SwitchLightingModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedLightpac")
            {
                this.EnableCancelSaveButton();

                InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
                // The selected lightpac from the SwitchLightingModel is placed directly into
                // LightpacGroup, and a mapping that fails validation shows the warning.
                if (!UtilityFunctions.IsValid(new Contract.MappingsLib.Mapping() 
                                    { 
                                        MappingGroup = Contract.MappingsLib.MappingGroup.Lightpac,
                                        LightpacGroup = ((SwitchLightingModel)this.GetSetObjIBaseModel).SelectedLightpac
                                    }))
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Called by every handler that detects a user edit. It sets IsEnabled on both buttons
        /// together, so they are never left in different states by this path.
        /// </summary>
        private void EnableCancelSaveButton()
        {
            btnSave.IsEnabled = true;
            btnButtonAssignmentCancel.IsEnabled = true;
        }

        /// <summary>
        /// Rebuilds a macro mapping on every property change, but validates and touches the buttons
        /// only for SelectedMacro, SelectedPlybackOption and RepeatCount. A null
        /// GetSetObjIBaseModel skips everything.
        /// </summary>
        private void MacrosConfigurationModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The playback option is filled in from the model's text below; if that text matches
            // no option, MacroPlaybackOption keeps the value the new Mapping gave it.
            Contract.MappingsLib.Mapping mapping = new Contract.MappingsLib.Mapping() { MappingGroup = Contract.MappingsLib.MappingGroup.Macro };

            // Beyond this null check, the model must be a MacrosConfigrationModel and
            // SelectedPlybackOption must be non-null, because its Option text is read
            // unconditionally.
            if (this.GetSetObjIBaseModel != null)
            {
                // The four checks are separate ifs, not an else-if chain, so each comparison runs
                // every time; if two localized names matched the same upper-cased text, the later
                // one would win. Upper-casing both sides makes the match case-insensitive.
                if ((((MacrosConfigrationModel)this.GetSetObjIBaseModel).SelectedPlybackOption.Option.ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.MacroDefault).ToUpper()))
                    mapping.MacroGroup.MacroPlaybackOption = Contract.MappingsLib.MacroPlaybackOption.MacroDefaults;
                if ((((MacrosConfigrationModel)this.GetSetObjIBaseModel).SelectedPlybackOption.Option.ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.Repeat).ToUpper()))
                    mapping.MacroGroup.MacroPlaybackOption = Contract.MappingsLib.MacroPlaybackOption.Repeat;
                if ((((MacrosConfigrationModel)this.GetSetObjIBaseModel).SelectedPlybackOption.Option.ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.Toggle).ToUpper()))
                    mapping.MacroGroup.MacroPlaybackOption = Contract.MappingsLib.MacroPlaybackOption.Toggle;
                if ((((MacrosConfigrationModel)this.GetSetObjIBaseModel).SelectedPlybackOption.Option.ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.WhileHeldDown).ToUpper()))
                    mapping.MacroGroup.MacroPlaybackOption = Contract.MappingsLib.MacroPlaybackOption.WhileHeldDown;

                // Handling a new macro requires SelectedMacro to be non-null, since its Guid is
                // used to fetch the macro.
                if (e.PropertyName == "SelectedMacro")
                {
                    this.EnableCancelSaveButton();

                    InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
                    // A fresh MacroClient is created for each lookup, so the check uses the stored
                    // macro looked up by Guid rather than the list item.
                    Contract.MacroLib.Macro macroLib = new MacroClient().Get(((MacrosConfigrationModel)this.GetSetObjIBaseModel).SelectedMacro.Guid);
                    // A macro that cannot be found counts as invalid in the same way as one that
                    // fails validation, and so does a playback mapping that fails. Any one of the
                    // three shows the warning.
                    if (macroLib == null || !UtilityFunctions.IsValid(macroLib) || !UtilityFunctions.IsValid(mapping))
                    {
                        InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                        return;
                    }
                }
                else if (e.PropertyName == "SelectedPlybackOption" || e.PropertyName == "RepeatCount")
                {
                    // Changing the playback option or repeat count is an edit too, and re-runs the
                    // same macro and mapping validation with the mapping built above.
                    this.EnableCancelSaveButton();

                    InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
                    Contract.MacroLib.Macro macroLib = new MacroClient().Get(((MacrosConfigrationModel)this.GetSetObjIBaseModel).SelectedMacro.Guid);
                    if (macroLib == null || !UtilityFunctions.IsValid(macroLib) || !UtilityFunctions.IsValid(mapping))
                        InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }
        }
        
        /// <summary>
        /// Handles profile-switch model changes. The sender must be a SwitchProfileModel for the
        /// branches that read from it.
        /// </summary>
        private void SwitchProfileModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
            // Choosing a profile or toggling the lightpac profile switch always enables the
            // buttons and never disables them.
            if (e.PropertyName == "SelectedProfile" || e.PropertyName=="SwitchLightpacsProfile")
            {
                this.EnableCancelSaveButton();
            }
            else if (e.PropertyName == "SelectedLightPac")
            {
                // As in the inter-device handler, a lighting selection made while
                // IsCallBackFromEdit is true is not treated as a user edit.
                if (!(sender as SwitchProfileModel).IsCallBackFromEdit)
                {
                    this.EnableCancelSaveButton();
                }
            }
            else if (e.PropertyName == "SelectedProfileAction")
            {
                // The on-board memory message is updated before the buttons, and for every profile
                // action, including Minimum_Invalid_Value; only the buttons depend on whether the
                // action is valid.
                this.ShowOnBoardMemoryProfileMessage((sender as SwitchProfileModel).SelectedProfileAction);
                if ((sender as SwitchProfileModel).SelectedProfileAction != InterDevice_ProfileNavigationAssignment.Minimum_Invalid_Value)
                {
                    this.EnableCancelSaveButton();
                }
                else
                {
                    this.DisableCancelSaveButton();
                }
            }
        }

        /// <summary>
        /// Validates a Windows shortcut assignment when SelectedShortcut changes. The model must be
        /// a WindowsShortcutsModel with a non-null SelectedShortcut.
        /// </summary>
        private void WindowsShortcutsModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedShortcut")
            {
                this.EnableCancelSaveButton();

                InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
                Contract.MappingsLib.Mapping mapping = new Contract.MappingsLib.Mapping() { MappingGroup = Contract.MappingsLib.MappingGroup.WindowsShortcuts };
                // The Ids are not mapped in order: 1 to 14 and 19 to 25 each have their own
                // assignment. For example, Id 25 becomes Maximize and Id 3 becomes NewTab. Any
                // other Id leaves WindowsShortcutAssignment at the new Mapping's value.
                if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 1)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.RotateRight;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 2)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.RotateLeft;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 25)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.Maximize;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 24)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.Minimize;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 23)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.ZoomOut;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 22)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.ZoomIn;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 21)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.Redo;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 20)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.Undo;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 19)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.Refresh;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 3)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.NewTab;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 4)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.Close;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 5)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.BackFourWay;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 6)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.ForwardFourWay;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 7)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.BackTwoWay;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 8)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.ForwardTwoWay;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 9)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.Reopen;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 10)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.BackToHome;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 11)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.Search;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 12)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.Spacebar;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 13)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.BookmarkBar;
                else if (((WindowsShortcutsModel)this.GetSetObjIBaseModel).SelectedShortcut.Id == 14)
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.Screenshot;

                // An invalid shortcut mapping shows the warning but leaves the selection and
                // buttons unchanged.
                if (!UtilityFunctions.IsValid(mapping))
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Validates a multimedia assignment when SelectedFunction changes. The model must be a
        /// MultimediaModel with a non-null SelectedFunction.
        /// </summary>
        private void MultimediaModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedFunction")
            {
                this.EnableCancelSaveButton();

                InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
                Contract.MappingsLib.Mapping mapping = new Contract.MappingsLib.Mapping() { MappingGroup = Contract.MappingsLib.MappingGroup.Multimedia };
                // Ids 0 to 9 map in order to the ten multimedia assignments; for example, Id 2
                // becomes PlayPause. Any other Id leaves MultimediaAssignment at the new Mapping's
                // value.
                if (((MultimediaModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 0)
                    mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.Mute;
                else if (((MultimediaModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 1)
                    mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.NextTrack;
                else if (((MultimediaModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 2)
                    mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.PlayPause;
                else if (((MultimediaModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 3)
                    mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.PrevTrack;
                else if (((MultimediaModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 4)
                    mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.Record;
                else if (((MultimediaModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 5)
                    mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.Stop;
                else if (((MultimediaModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 6)
                    mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.VolumeDown;
                else if (((MultimediaModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 7)
                    mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.VolumeUp;
                else if (((MultimediaModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 8)
                    mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.WebSearch;
                else if (((MultimediaModel)this.GetSetObjIBaseModel).SelectedFunction.Id == 9)
                    mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.WWW;

                // The warning appears only when validation fails; it was collapsed above, before
                // the mapping was built.
                if (!UtilityFunctions.IsValid(mapping))
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Validates a charm assignment when SelectedCharm changes. The model must be a
        /// Windows8CharmsModel with a non-null SelectedCharm.
        /// </summary>
        private void Windows8CharmsModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedCharm")
            {
                this.EnableCancelSaveButton();

                InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
                Contract.MappingsLib.Mapping mapping = new Contract.MappingsLib.Mapping() { MappingGroup = Contract.MappingsLib.MappingGroup.Windows8Charms };
                // Ids 0 to 10, 12 and 13 each select an assignment; for example, Id 12 becomes
                // ToggleDockVisibility. Id 11, and any other unlisted Id, leaves
                // Windows8CharmsAssignment at the new Mapping's value.
                if (((Windows8CharmsModel)this.GetSetObjIBaseModel).SelectedCharm.Id == 0)
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Control;
                else if (((Windows8CharmsModel)this.GetSetObjIBaseModel).SelectedCharm.Id == 1)
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Devices;
                else if (((Windows8CharmsModel)this.GetSetObjIBaseModel).SelectedCharm.Id == 2)
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Help;
                else if (((Windows8CharmsModel)this.GetSetObjIBaseModel).SelectedCharm.Id == 3)
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Search;
                else if (((Windows8CharmsModel)this.GetSetObjIBaseModel).SelectedCharm.Id == 4)
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Settings;
                else if (((Windows8CharmsModel)this.GetSetObjIBaseModel).SelectedCharm.Id == 5)
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Share;
                else if (((Windows8CharmsModel)this.GetSetObjIBaseModel).SelectedCharm.Id == 6)
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Start;
                else if (((Windows8CharmsModel)this.GetSetObjIBaseModel).SelectedCharm.Id == 7)
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.ViewAppSwitcher;
                else if (((Windows8CharmsModel)this.GetSetObjIBaseModel).SelectedCharm.Id == 8)
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.ViewDesktopClassic;
                else if (((Windows8CharmsModel)this.GetSetObjIBaseModel).SelectedCharm.Id == 9)
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.ZoomOut;
                else if (((Windows8CharmsModel)this.GetSetObjIBaseModel).SelectedCharm.Id == 10)
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.ZoomIn;
                else if (((Windows8CharmsModel)this.GetSetObjIBaseModel).SelectedCharm.Id == 12)
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.ToggleDockVisibility;
                else if (((Windows8CharmsModel)this.GetSetObjIBaseModel).SelectedCharm.Id == 13)
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.Keyboard;

                // A charm mapping that fails validation shows the warning, just as the other
                // action types do.
                if (!UtilityFunctions.IsValid(mapping))
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
            }
        }
        #endregion
    }
}
