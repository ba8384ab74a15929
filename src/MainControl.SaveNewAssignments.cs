/*
 * Saves the assignment edited for the focused mouse button. It first finds that button in the
 * selected profile, resolves its button key to a hardware key, and swaps left and right sides when
 * the mouse is not right-handed. It then takes the stored mapping for that key as a template and
 * fills it, along with the button model, from the current assignment model, chosen by its exact
 * runtime type. The result is sent through objMappingClient, after which the device's mappings are
 * reloaded. Outside dual mode it adjusts the HyperShift-layer entry for the same key and saves
 * again if needed, then refreshes key status and bindings. Shared fields are read and rewritten
 * along the way, among them the pending key values, the old-model snapshot and objKeyMappingList.
 */
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;
using Contract.Common;
using Contract.MappingsLib;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Ixtelin.Mouse.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : System.Windows.Controls.UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        /// <summary>
        /// Runs the whole save on the calling thread: the body has no await, so the returned Task
        /// is already complete when the method returns. getSetObjIBaseModel must hold the
        /// assignment model the user edited. The editor content (ButtonAssignmentContent,
        /// TurboModeControl) must match that model, because several branches cast those controls to
        /// the type they expect. The method returns early only when validation fails. Otherwise it
        /// sends mappings to the service at least once and reloads objKeyMappingList at least
        /// twice.
        /// </summary>
        public async Task SaveNewAssignments()
        {
            // The cancel and save buttons are disabled before any other work. Nothing in this
            // method's own body turns them back on, and the launch-program branch disables them a
            // second time.
            DisableCancelSaveButton();

            // obj stays null when no button in any group reports IsFocused, and it is handed to
            // validation in that state.
            Synapse3.Model.ButtonModel obj = null;

            // Groups are scanned in order, and the loop stops at the first group that holds a
            // focused button. If two buttons report focus, only the earlier one is saved.
            foreach (Synapse3.Model.ButtonGroup item in objMouseVM.SelectedProfile.GetSetButtonGroup)
            {
                // Where filters the group's buttons and FirstOrDefault takes the first focused
                // one, or null when the group has none.
                obj = item.ButtonList.Where(btn => btn.IsFocused).FirstOrDefault();

                if (obj != null)
                {
                    break;
                }
            }


            // When validation rejects the change, the method leaves without touching the button,
            // the mapping service or the busy animation. The disabled cancel and save buttons are
            // the only effect left behind. From the next line on, obj is dereferenced without a
            // null check.
            if (!Synapse3.ButtonAssignmentFunctionHelper.ButtonAssignmentFunctionHelper.ValidateChangeInAssignment(obj, getSetObjIBaseModel))
            {
                return;
            }

            string hardwareKey = string.Empty;
            // Spaces are stripped from the button key before it is compared with the
            // GetStringValue text of each ButtonKeyType below.
            string pressedKey = obj.ButtonKey.Replace(" ", "");

            // Side-specific keys are translated by handedness. When IsRightHanded is false, each
            // left key resolves to the matching right hardware key and each right key to the
            // matching left one. For example, RIGHT_SIDE_BACK gives BTN_LEFT_SIDE_BACK.
            if (!objMouseVM.GetMouse.IsRightHanded)
            {
                if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.LEFT_CLICK))
                {
                    // Example: on a mouse whose IsRightHanded is false, a focused LEFT_CLICK key
                    // resolves to BTN_RIGHT. The stored mapping for BTN_RIGHT is then the one used
                    // as the template and overwritten.
                    hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_RIGHT);
                }
                else if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.RIGHT_CLICK))
                {
                    hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_LEFT);
                }
                else if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.LEFT_SIDE_BACK))
                {
                    hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_RIGHT_SIDE_BACK);
                }
                else if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.LEFT_SIDE_FORWARD))
                {
                    hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_RIGHT_SIDE_FORWARD);
                }
                else if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.RIGHT_SIDE_FORWARD))
                {
                    hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_LEFT_SIDE_FORWARD);
                }
                else if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.RIGHT_SIDE_BACK))
                {
                    hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_LEFT_SIDE_BACK);
                }
            }
            else
            {
                // In the right-handed case each button key resolves to the hardware key of the
                // same side and name, e.g. LEFT_SIDE_FORWARD gives BTN_LEFT_SIDE_FORWARD.
                if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.LEFT_CLICK))
                {
                    hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_LEFT);
                }
                else if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.RIGHT_CLICK))
                {
                    hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_RIGHT);
                }
                else if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.LEFT_SIDE_BACK))
                {
                    hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_LEFT_SIDE_BACK);
                }
                else if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.LEFT_SIDE_FORWARD))
                {
                    hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_LEFT_SIDE_FORWARD);
                }
                else if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.RIGHT_SIDE_FORWARD))
                {
                    hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_RIGHT_SIDE_FORWARD);
                }
                else if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.RIGHT_SIDE_BACK))
                {
                    hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_RIGHT_SIDE_BACK);
                }
            }

            // These keys map the same way in either hand orientation, so they are checked after
            // the handed block. If pressedKey matches nothing in either block, hardwareKey stays
            // string.Empty.
            if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.MIDDLE_CLICK))
            {
                hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_MIDDLE);
            }
            else if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.SCROLL_UP))
            {
                hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_SCROLL_UP);
            }
            else if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.SCROLL_DOWN))
            {
                hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_SCROLL_DOWN);
            }
            else if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.DPI_CYCLING))
            {
                hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN_DPI_CYCLING);
            }
            else if (pressedKey == UtilityFunctions.GetStringValue(ButtonKeyType.SENSITIVITY_CLUTCH))
            {
                // The sensitivity clutch resolves to BTN__SENSITIVITY, spelled with a double
                // underscore. The HyperShift reset further down compares against the same value.
                hardwareKey = UtilityFunctions.GetStringValue(HardwareKeyType.BTN__SENSITIVITY);
            }

            // Every stored mapping whose MouseInput or DKMInput text equals hardwareKey is kept,
            // which can include both the normal and the HyperShift-layer entry for one key. The
            // query is deferred, so it runs again each time it is enumerated, against
            // objKeyMappingList as that field stands at the moment. The field is not reassigned
            // before the template is taken.
            var objKeyMappingOBM = objKeyMappingList.MappingList.Where(p => (p.MouseInput.ToString().Equals(hardwareKey) || p.DKMInput.ToString().Equals(hardwareKey)));

            // In dual mode, HyperShift-layer entries are preferred. If any match, only they
            // remain; if none do, all matches are kept so a template can still be found.
            if (objMouseVM.GetMouse.SelectedProfile.IsDualMode)
            {
                // Example: with both a normal and a HyperShift entry for BTN_MIDDLE, dual mode
                // keeps just the HyperShift one, and FirstOrDefault below takes it as the
                // template.
                var tempFilteredMappings = objKeyMappingOBM.Where(p => p.IsHyperShift);
                if (tempFilteredMappings.Count() > 0)
                {
                    objKeyMappingOBM = tempFilteredMappings;
                }
            }

            // mappings is the payload for the first Set call; objMapping is added to it as its
            // only item just before that call.
            Mappings mappings = new Mappings();
            // The payload is addressed to the current device from the application settings and to
            // the device profile of GetMouse.SelectedProfile.
            mappings.Device = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
            mappings.Profile = objMouseVM.GetMouse.SelectedProfile.DeviceProfile;
            // objMapping is constructed from the first matching stored mapping. Each branch below
            // then overwrites the groups that belong to its assignment type.
            Mapping objMapping = new Mapping(objKeyMappingOBM.FirstOrDefault());
            // IsDefault is cleared and the button's IsInvalidForOBM flag is reset before the
            // branches run. Only the default branch may swap objMapping for a stored default
            // entry, and no later line touches that entry's IsDefault.
            objMapping.IsDefault = false;
            obj.IsInvalidForOBM = false;

            // Each branch tests the exact runtime type with GetType() ==, so a subclass of one of
            // these models matches none of them. In that case the save still goes on, with
            // objMapping carrying only the settings made above.
            if (getSetObjIBaseModel.GetType() == typeof(Synapse3.Model.DefaultModel))
            {
                obj.Assignment = UtilityFunctions.GetStringValue(AssignmentType.Default);
                obj.IsMapped = false;
                // The button shows the model's DefaultKey and is marked unmapped, unlike every
                // other branch, which sets IsMapped to true.
                obj.AssignmentValue = ((Synapse3.Model.DefaultModel)getSetObjIBaseModel).DefaultKey;
                UpdateAssignmentBinding(obj);

                // Looks for the default entry whose key text, as produced by _keyHelper, equals
                // the template's. When it is found (index 0 or above), objMapping becomes that
                // very instance from _defaultMappings, so the IsHyperShift write further down also
                // changes the entry inside _defaultMappings. When the index is -1, the template is
                // saved as built.
                int index = _defaultMappings.MappingList.FindIndex((Mapping m) => _keyHelper.GetKeyText(m) == _keyHelper.GetKeyText(objMapping));

                if (index >= 0)
                    objMapping = _defaultMappings.MappingList[index];
            }
            else if (getSetObjIBaseModel.GetType() == typeof(Synapse3.Model.InterdeviceModel))
            {
                // InterDevice assignments target another device. The option text selected in the
                // model decides which sub-group of InterDeviceGroup is filled.
                obj.Assignment = UtilityFunctions.GetStringValue(AssignmentType.InterDevice);
                obj.IsMapped = true;
                objMapping.IsDefault = false;
                objMapping.MappingGroup = MappingGroup.InterDevice;
                // PID and EID come from the device picked in the model, and that model is also
                // flagged IsSelectedDeviceMapped.
                objMapping.InterDeviceGroup.PID = ((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedDevice.Device.Product_ID;
                objMapping.InterDeviceGroup.EID = ((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedDevice.Device.Edition_ID;
                ((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).IsSelectedDeviceMapped = true;

                // The selected option is matched against the text of the
                // INTERDEVICE_OPTION_SENSITIVITY resource found in the application's resources, by
                // exact string equality. The list's option text must therefore equal that resource
                // text.
                if (((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                {

                    // The button shows the chosen sensitivity type text exactly as it appears in
                    // the model, without trimming.
                    obj.AssignmentValue = ((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).ObjSensitivityModel.SelectedType.Type;
                    // A new SensitivityGroup replaces whatever objMapping held under
                    // InterDeviceGroup before the type is matched.
                    objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.Sensitivity;
                    objMapping.InterDeviceGroup.SensitivityGroup = new SensitivityGroup();

                    // Each test trims the model text and upper-cases both sides, so extra padding
                    // or different casing in the selected text still matches; the localized value
                    // itself is not trimmed. The chain stops at the first match. Text that matches
                    // none leaves SensitivityAssignment as the new SensitivityGroup holds it.
                    if (((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == SensitivityAssignmentType.CUSTOM_DPI.GetLocalizedValue().ToUpper())
                    {
                        objMapping.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.CustomDPI;
                        // Custom DPI reads its values from the editor content cast to InterDevice:
                        // Independent takes IsXYSensitivity, and X and Y the model's X and Y.
                        // Convert.ToUInt32 throws OverflowException for a negative value or one
                        // above uint.MaxValue.
                        objMapping.InterDeviceGroup.SensitivityGroup.Independent = (ButtonAssignmentContent.Content as Ixtelin.Synapse3.ButtonAssignment.InterDevice).GetMouseDPIModel.IsXYSensitivity;
                        objMapping.InterDeviceGroup.SensitivityGroup.X = Convert.ToUInt32((ButtonAssignmentContent.Content as Ixtelin.Synapse3.ButtonAssignment.InterDevice).GetMouseDPIModel.X);
                        objMapping.InterDeviceGroup.SensitivityGroup.Y = Convert.ToUInt32((ButtonAssignmentContent.Content as Ixtelin.Synapse3.ButtonAssignment.InterDevice).GetMouseDPIModel.Y);
                    }
                    else if (((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == SensitivityAssignmentType.SENSITIVITY_DOWN.GetLocalizedValue().ToUpper())
                    {
                        objMapping.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.SensitivityDown;
                    }
                    else if (((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == SensitivityAssignmentType.SENSITIVITY_UP.GetLocalizedValue().ToUpper())
                    {
                        objMapping.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.SensitivityUp;
                    }
                    else if (((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == SensitivityAssignmentType.TOGGLE_SENSITIVITY.GetLocalizedValue().ToUpper())
                    {
                        objMapping.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.ToggleSensitivity;
                    }
                    else if (((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == SensitivityAssignmentType.X_AXIS_DOWN.GetLocalizedValue().ToUpper())
                    {
                        objMapping.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.XAxisDown;
                    }
                    else if (((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == SensitivityAssignmentType.Y_AXIS_DOWN.GetLocalizedValue().ToUpper())
                    {
                        objMapping.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.YAxisDown;
                    }
                }
                else if (((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString())
                {
                    // Switch-keymap options start from a fresh KeymapGroup, with the Guid taken
                    // from the active profile of the selected device.
                    objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.SwitchKeyMapProfile;
                    objMapping.InterDeviceGroup.KeymapGroup = new KeymapGroup();

                    // When the selected device has no active profile, the Guid keeps whatever
                    // objMapping already held.
                    Profile activeProfile = objProfileControllerClient.GetActiveProfileByDeviceHandle(((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedDevice.Device.Handle);
                    if(activeProfile != null)
                        objMapping.InterDeviceGroup.Guid = activeProfile.ProfileId;

                    // Only the SwitchToKeymap case sets the keymap id and name and the button
                    // text. The navigation cases set just a direction and leave
                    // obj.AssignmentValue as it was.
                    switch (((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedProfileAction)
                    {
                        case InterDevice_ProfileNavigationAssignment.SwitchToKeymap:
                            objMapping.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = KeymapAssignmentType.SwitchTo;
                            objMapping.InterDeviceGroup.KeymapGroup.Id = ((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedKeyMappingProfile.Id;
                            objMapping.InterDeviceGroup.KeymapGroup.Name = ((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedKeyMappingProfile.Name;

                            // With SwitchLightpacsKeymap set, the assignment type changes from
                            // SwitchTo to SwitchLighting and the selected lightpac's Guid is
                            // stored. The keymap id and name set just above stay in place.
                            if (((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SwitchLightpacsKeymap)
                            {
                                objMapping.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = KeymapAssignmentType.SwitchLighting;
                                objMapping.InterDeviceGroup.KeymapGroup.LightpackGuid = ((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedLightPac.Guid;
                            }

                            // Example: a keymap named Gaming gives the button text "Switch Keymap
                            // Gaming".
                            obj.AssignmentValue = "Switch Keymap " + ((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedKeyMappingProfile.Name;

                            break;

                        case InterDevice_ProfileNavigationAssignment.Keymap_Next:
                            // Each navigation case sets the type again and creates another
                            // KeymapGroup, which discards the group created before the switch,
                            // then sets only the direction.
                            objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.SwitchKeyMapProfile;
                            objMapping.InterDeviceGroup.KeymapGroup = new KeymapGroup();
                            objMapping.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = KeymapAssignmentType.Next;
                            break;

                        case InterDevice_ProfileNavigationAssignment.Keymap_Cyle_Forward:
                            objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.SwitchKeyMapProfile;
                            objMapping.InterDeviceGroup.KeymapGroup = new KeymapGroup();
                            objMapping.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = KeymapAssignmentType.Forward;
                            break;

                        case InterDevice_ProfileNavigationAssignment.Keymap_Cyle_Backward:
                            objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.SwitchKeyMapProfile;
                            objMapping.InterDeviceGroup.KeymapGroup = new KeymapGroup();
                            objMapping.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = KeymapAssignmentType.Backward;
                            break;

                        case InterDevice_ProfileNavigationAssignment.Keymap_Previous:
                            objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.SwitchKeyMapProfile;
                            objMapping.InterDeviceGroup.KeymapGroup = new KeymapGroup();
                            objMapping.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = KeymapAssignmentType.Previous;
                            break;
                    }
                }
                else if (((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString())
                {
                    // Switch-profile options first set the type, the target Guid and the
                    // ProfileGroup from the selected profile. The SwitchProfile case below sets
                    // them again, while the navigation cases change the type to
                    // InterDeviceProfileNavigation.
                    objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.SwitchProfile;
                    objMapping.InterDeviceGroup.Guid = ((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedProfile.ProfileId;
                    objMapping.InterDeviceGroup.ProfileGroup = ((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedProfile;
                    // The lightpac of the mapping this one is copied from is not carried over.
                    objMapping.InterDeviceGroup.LightpackGuid = Guid.Empty;

                    switch (((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedProfileAction)
                    {
                        case InterDevice_ProfileNavigationAssignment.SwitchProfile:

                            objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.SwitchProfile;
                            objMapping.InterDeviceGroup.Guid = ((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedProfile.ProfileId;
                            objMapping.InterDeviceGroup.ProfileGroup = ((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedProfile;

                            // With SwitchLightpacsProfile set, the type becomes SwitchLighting and
                            // the selected lightpac's Guid replaces the Guid.Empty written above.
                            if (((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SwitchLightpacsProfile)
                            {
                                objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.SwitchLighting;
                                objMapping.InterDeviceGroup.LightpackGuid = ((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedLightPac.Guid;
                            }

                            // Example: a profile named Work gives "Switch Profile Work". The
                            // navigation cases leave the button text unchanged.
                            obj.AssignmentValue = "Switch Profile " + ((Synapse3.Model.InterdeviceModel)getSetObjIBaseModel).SelectedProfile.Name;
                            break;


                        case InterDevice_ProfileNavigationAssignment.Next:
                            // The navigation cases keep the Guid and ProfileGroup set before the
                            // switch, so the target profile is stored together with the direction.
                            objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.InterDeviceProfileNavigation;
                            objMapping.InterDeviceGroup.ProfileNavigationGroup = new ProfileNavigationGroup();
                            objMapping.InterDeviceGroup.ProfileNavigationGroup.ProfileNavigationAssignment = ProfileNavigationAssignment.Next;
                            break;

                        case InterDevice_ProfileNavigationAssignment.Cyle_Forward:
                            objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.InterDeviceProfileNavigation;
                            objMapping.InterDeviceGroup.ProfileNavigationGroup = new ProfileNavigationGroup();
                            objMapping.InterDeviceGroup.ProfileNavigationGroup.ProfileNavigationAssignment = ProfileNavigationAssignment.Forward;
                            break;

                        case InterDevice_ProfileNavigationAssignment.Cyle_Backward:
                            objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.InterDeviceProfileNavigation;
                            objMapping.InterDeviceGroup.ProfileNavigationGroup = new ProfileNavigationGroup();
                            objMapping.InterDeviceGroup.ProfileNavigationGroup.ProfileNavigationAssignment = ProfileNavigationAssignment.Backward;
                            break;

                        case InterDevice_ProfileNavigationAssignment.Previous:
                            objMapping.InterDeviceGroup.InterDeviceType = Contract.MappingsLib.InterDeviceType.InterDeviceProfileNavigation;
                            objMapping.InterDeviceGroup.ProfileNavigationGroup = new ProfileNavigationGroup();
                            objMapping.InterDeviceGroup.ProfileNavigationGroup.ProfileNavigationAssignment = ProfileNavigationAssignment.Previous;
                            break;
                    }
                }
            }
            else if (getSetObjIBaseModel.GetType() == typeof(Synapse3.Model.SwitchProfileModel))
            {
                // Profile assignments on this device start as MappingGroup.Profile with an empty
                // LightingEffects object, and SelectedProfileAction then refines the group. No
                // case sets obj.AssignmentValue, and this branch runs no binding update before the
                // one at the end of the method.
                obj.Assignment = UtilityFunctions.GetStringValue(AssignmentType.Profile);
                obj.IsMapped = true;
                objMapping.MappingGroup = MappingGroup.Profile;
                objMapping.IsDefault = false;
                // The lightpac of the mapping this one is copied from is not carried over.
                objMapping.LightpacGroup = new Contract.LightingEffectsLib.LightingEffects();
                switch (((Synapse3.Model.SwitchProfileModel)getSetObjIBaseModel).SelectedProfileAction)
                {
                    case InterDevice_ProfileNavigationAssignment.SwitchProfile:
                        // SwitchProfile moves the group to SwitchProfile, gives it an empty
                        // navigation group and stores the selected profile. The navigation cases
                        // keep MappingGroup.Profile and set only the direction.
                        objMapping.MappingGroup = MappingGroup.SwitchProfile;
                        objMapping.ProfileNavigationGroup = new ProfileNavigationGroup();
                        objMapping.ProfileGroup = ((Synapse3.Model.SwitchProfileModel)getSetObjIBaseModel).SelectedProfile;

                        // With SwitchLightpacsProfile set, the group becomes SwitchLighting and
                        // the selected lightpac replaces the empty LightingEffects.
                        if (((Synapse3.Model.SwitchProfileModel)getSetObjIBaseModel).SwitchLightpacsProfile)
                        {
                            objMapping.MappingGroup = MappingGroup.SwitchLighting;
                            objMapping.LightpacGroup = ((Synapse3.Model.SwitchProfileModel)getSetObjIBaseModel).SelectedLightPac;
                        }
                        break;


                    case InterDevice_ProfileNavigationAssignment.Next:
                        objMapping.ProfileNavigationGroup = new ProfileNavigationGroup();
                        objMapping.ProfileNavigationGroup.ProfileNavigationAssignment = ProfileNavigationAssignment.Next;
                        break;

                    case InterDevice_ProfileNavigationAssignment.Cyle_Forward:
                        objMapping.ProfileNavigationGroup = new ProfileNavigationGroup();
                        objMapping.ProfileNavigationGroup.ProfileNavigationAssignment = ProfileNavigationAssignment.Forward;
                        break;

                    case InterDevice_ProfileNavigationAssignment.Cyle_Backward:
                        objMapping.ProfileNavigationGroup = new ProfileNavigationGroup();
                        objMapping.ProfileNavigationGroup.ProfileNavigationAssignment = ProfileNavigationAssignment.Backward;
                        break;

                    case InterDevice_ProfileNavigationAssignment.Previous:
                        objMapping.ProfileNavigationGroup = new ProfileNavigationGroup();
                        objMapping.ProfileNavigationGroup.ProfileNavigationAssignment = ProfileNavigationAssignment.Previous;
                        break;
                }
            }
            else if (getSetObjIBaseModel.GetType() == typeof(Synapse3.Model.SwitchLightingModel))
            {
                obj.Assignment = UtilityFunctions.GetStringValue(AssignmentType.Lighting);
                obj.IsMapped = true;
                // Lighting switches store the selected lightpac object itself in LightpacGroup and
                // show its name on the button. This is also the one type that later skips the busy
                // animation and the processing-profile collection.
                obj.AssignmentValue = ((Synapse3.Model.SwitchLightingModel)getSetObjIBaseModel).SelectedLightpac.Name;
                UpdateAssignmentBinding(obj);

                objMapping.MappingGroup = MappingGroup.SwitchLightpac;
                objMapping.IsDefault = false;
                objMapping.LightpacGroup = ((Synapse3.Model.SwitchLightingModel)getSetObjIBaseModel).SelectedLightpac;
            }
            else if (getSetObjIBaseModel.GetType() == typeof(Synapse3.Model.TextFunctionModel))
            {
                obj.Assignment = UtilityFunctions.GetStringValue(AssignmentType.CopyPaste);
                obj.IsMapped = true;
                // The typed text goes to both the button and TextBlockGroup. A new Guid is made on
                // every save, so saving the same text twice still yields two different ids.
                obj.AssignmentValue = ((Synapse3.Model.TextFunctionModel)getSetObjIBaseModel).TextValue;
                UpdateAssignmentBinding(obj);

                objMapping.MappingGroup = MappingGroup.TextBlock;
                objMapping.TextBlockGroup.Text = obj.AssignmentValue;
                objMapping.TextBlockGroup.Id = Guid.NewGuid();
                objMapping.IsDefault = false;
            }
            else if (getSetObjIBaseModel.GetType() == typeof(Synapse3.Model.KeyboardFunctionModel))
            {
                obj.Assignment = UtilityFunctions.GetStringValue(AssignmentType.KeyboardFunction);
                obj.IsMapped = true;

                // The binding is refreshed here, before the key values are written, and again at
                // the end of the method. This branch does not change the button text.
                UpdateAssignmentBinding(obj);

                objMapping.MappingGroup = MappingGroup.Keyboard;
                objMapping.IsDefault = false;
                // scanCode, virtualKey, extendedKey and modifier are class fields set outside this
                // method. When all four are 0, the values objMapping already holds are read back
                // instead. That read must come before KeyGroup is replaced below, or those values
                // would be lost. If any of the four is nonzero, the fields are used as they are.
                if (scanCode == 0 && virtualKey == 0 && extendedKey == 0 && modifier == 0)
                {
                    scanCode = objMapping.KeyGroup.KeyAssignment.Scancode;
                    virtualKey = objMapping.KeyGroup.KeyAssignment.VirtualKey;
                    extendedKey = objMapping.KeyGroup.KeyAssignment.ExtendedKey;
                    modifier = objMapping.KeyGroup.KeyAssignment.Modifier;
                }

                // A fresh KeyGroup and KeyAssignment receive the four values, so none of the
                // earlier key-group settings of objMapping survive.
                objMapping.KeyGroup = new KeyGroup();
                objMapping.KeyGroup.KeyAssignment = new KeyAssignment();
                objMapping.KeyGroup.KeyAssignment.Scancode = scanCode;
                objMapping.KeyGroup.KeyAssignment.ExtendedKey = extendedKey;
                objMapping.KeyGroup.KeyAssignment.Modifier = modifier;
                objMapping.KeyGroup.KeyAssignment.VirtualKey = virtualKey;

                // The shared keyboard helper gets the mapping once its key values are set. The
                // turbo values are written after that call.
                _keyboardFunctionCommon.UpdateKeyboardFunctionMapping(objMapping);

                // Turbo state comes from TurboModeControl's DataContext, which must be a
                // TurboModeModel for these casts to succeed.
                objMapping.KeyGroup.TurboMode.IsTurbo = ((TurboModeModel)TurboModeControl.DataContext).IsEnabled;
                objMapping.KeyGroup.TurboMode.KeysPerSecond = ((TurboModeModel)TurboModeControl.DataContext).TurboSpeed;

                ((KeyboardFunctionModel)oldButtonActionBaseModel).RebindKeyTo = ((KeyboardFunctionModel)GetSetObjIBaseModel).RebindKeyTo;

                // The turbo state is kept in objLocalKeyboardModel and then written into a new
                // TurboModeModel on the edited model, which therefore gets its own object rather
                // than the control's DataContext.
                objLocalKeyboardModel.TurboSpeed = ((TurboModeModel)TurboModeControl.DataContext).TurboSpeed;
                objLocalKeyboardModel.IsEnabled = ((TurboModeModel)TurboModeControl.DataContext).IsEnabled;

                ((KeyboardFunctionModel)GetSetObjIBaseModel).TurboMode = new TurboModeModel();
                ((KeyboardFunctionModel)GetSetObjIBaseModel).TurboMode.IsEnabled = objLocalKeyboardModel.IsEnabled;
                ((KeyboardFunctionModel)GetSetObjIBaseModel).TurboMode.TurboSpeed = objLocalKeyboardModel.TurboSpeed;

                // The key fields are cleared after use, so a later keyboard save with all four
                // still at 0 falls back to objMapping's key values.
                scanCode = 0;
                extendedKey = 0;
                modifier = 0;
                virtualKey = 0;
            }
            else if (getSetObjIBaseModel.GetType() == typeof(Synapse3.Model.MouseFunctionModel))
            {
                // The selected function text is shown on the button and also decides the
                // MouseAssignment below.
                obj.AssignmentValue = ((Synapse3.Model.MouseFunctionModel)getSetObjIBaseModel).SelectedFunction.Function;
                obj.Assignment = UtilityFunctions.GetStringValue(AssignmentType.MouseFunction);
                obj.IsMapped = true;
                UpdateAssignmentBinding(obj);

                objMapping.IsDefault = false;
                // MouseGroup is replaced before its turbo values are set, so no earlier mouse
                // settings of objMapping remain.
                objMapping.MouseGroup = new MouseGroup();
                objMapping.MappingGroup = MappingGroup.Mouse;
                objMapping.MouseGroup.TurboMode.IsTurbo = ((TurboModeModel)TurboModeControl.DataContext).IsEnabled;
                objMapping.MouseGroup.TurboMode.KeysPerSecond = ((TurboModeModel)TurboModeControl.DataContext).TurboSpeed;

                ((MouseFunctionModel)oldButtonActionBaseModel).SelectedFunction.Function = ((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Function;
                objLocalMouseModel.TurboSpeed = ((TurboModeModel)TurboModeControl.DataContext).TurboSpeed;
                objLocalMouseModel.IsEnabled = ((TurboModeModel)TurboModeControl.DataContext).IsEnabled;

                ((MouseFunctionModel)GetSetObjIBaseModel).TurboMode = new TurboModeModel();
                ((MouseFunctionModel)GetSetObjIBaseModel).TurboMode.IsEnabled = objLocalMouseModel.IsEnabled;
                ((MouseFunctionModel)GetSetObjIBaseModel).TurboMode.TurboSpeed = objLocalMouseModel.TurboSpeed;

                // Matching upper-cases both sides but, unlike the sensitivity and multimedia
                // chains, does not trim. The first match wins. TILT_RIGHT and TILT_LEFT store
                // ScrollRight and ScrollLeft, the same values as SCROLL_RIGHT and SCROLL_LEFT.
                // Text that matches none keeps the MouseAssignment of the new MouseGroup.
                if (((Synapse3.Model.MouseFunctionModel)getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == MouseAssignmentType.LEFT_CLICK.GetLocalizedValue().ToUpper())
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.LeftClick;
                }
                else if (((Synapse3.Model.MouseFunctionModel)getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == MouseAssignmentType.RIGHT_CLICK.GetLocalizedValue().ToUpper())
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.RightClick;
                }
                else if (((Synapse3.Model.MouseFunctionModel)getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == MouseAssignmentType.SCROLL_LEFT.GetLocalizedValue().ToUpper())
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.ScrollLeft;
                }
                else if (((Synapse3.Model.MouseFunctionModel)getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == MouseAssignmentType.SCROLL_RIGHT.GetLocalizedValue().ToUpper())
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.ScrollRight;
                }
                else if (((Synapse3.Model.MouseFunctionModel)getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == MouseAssignmentType.MIDDLE_CLICK.GetLocalizedValue().ToUpper())
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.MiddleClick;
                }
                else if (((Synapse3.Model.MouseFunctionModel)getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == MouseAssignmentType.DOWN_SCROLL.GetLocalizedValue().ToUpper())
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.DownScroll;
                }
                else if (((Synapse3.Model.MouseFunctionModel)getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == MouseAssignmentType.UP_SCROLL.GetLocalizedValue().ToUpper())
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.UpScroll;
                }
                else if (((Synapse3.Model.MouseFunctionModel)getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == MouseAssignmentType.FORWARD_CLICK.GetLocalizedValue().ToUpper())
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.ForwardClick;
                }
                else if (((Synapse3.Model.MouseFunctionModel)getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == MouseAssignmentType.BACK_CLICK.GetLocalizedValue().ToUpper())
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.BackClick;
                }
                else if (((Synapse3.Model.MouseFunctionModel)getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == MouseAssignmentType.PRECISION_AIM_HOTKEY.GetLocalizedValue().ToUpper())
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.PrecisionAimToggleHotkey;
                }
                else if (((Synapse3.Model.MouseFunctionModel)getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == MouseAssignmentType.TILT_RIGHT.GetLocalizedValue().ToUpper())
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.ScrollRight;
                }
                else if (((Synapse3.Model.MouseFunctionModel)getSetObjIBaseModel).SelectedFunction.Function.ToUpper() == MouseAssignmentType.TILT_LEFT.GetLocalizedValue().ToUpper())
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.ScrollLeft;
                }
            }
            else if (getSetObjIBaseModel.GetType() == typeof(Synapse3.Model.SensitivityModel))
            {
                // Sensitivity on this mouse uses the same type matching as the InterDevice case.
                // It reads custom DPI from the editor content cast to SensitivityType instead.
                obj.Assignment = UtilityFunctions.GetStringValue(AssignmentType.Sensitivity);
                obj.IsMapped = true;
                obj.AssignmentValue = ((Synapse3.Model.SensitivityModel)getSetObjIBaseModel).SelectedType.Type;
                UpdateAssignmentBinding(obj);

                objMapping.IsDefault = false;
                // This fills the top-level SensitivityGroup of the mapping, not the one under
                // InterDeviceGroup.
                objMapping.MappingGroup = MappingGroup.Sensitivity;
                objMapping.SensitivityGroup = new SensitivityGroup();

                if (((Synapse3.Model.SensitivityModel)getSetObjIBaseModel).SelectedType.Type.Trim().ToUpper() == SensitivityAssignmentType.CUSTOM_DPI.GetLocalizedValue().ToUpper())
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.CustomDPI;
                    // X and Y must fit in a uint, since Convert.ToUInt32 throws OverflowException
                    // for a negative value or one above uint.MaxValue.
                    objMapping.SensitivityGroup.Independent = (ButtonAssignmentContent.Content as Ixtelin.Synapse3.ButtonAssignment.SensitivityType).GetMouseDPIModel.IsXYSensitivity;
                    objMapping.SensitivityGroup.X = Convert.ToUInt32((ButtonAssignmentContent.Content as Ixtelin.Synapse3.ButtonAssignment.SensitivityType).GetMouseDPIModel.X);
                    objMapping.SensitivityGroup.Y = Convert.ToUInt32((ButtonAssignmentContent.Content as Ixtelin.Synapse3.ButtonAssignment.SensitivityType).GetMouseDPIModel.Y);
                }
                else if (((Synapse3.Model.SensitivityModel)getSetObjIBaseModel).SelectedType.Type.Trim().ToUpper() == SensitivityAssignmentType.SENSITIVITY_DOWN.GetLocalizedValue().ToUpper())
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.SensitivityDown;
                }
                else if (((Synapse3.Model.SensitivityModel)getSetObjIBaseModel).SelectedType.Type.Trim().ToUpper() == SensitivityAssignmentType.SENSITIVITY_UP.GetLocalizedValue().ToUpper())
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.SensitivityUp;
                }
                else if (((Synapse3.Model.SensitivityModel)getSetObjIBaseModel).SelectedType.Type.Trim().ToUpper() == SensitivityAssignmentType.TOGGLE_SENSITIVITY.GetLocalizedValue().ToUpper())
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.ToggleSensitivity;
                }
                else if (((Synapse3.Model.SensitivityModel)getSetObjIBaseModel).SelectedType.Type.Trim().ToUpper() == SensitivityAssignmentType.X_AXIS_DOWN.GetLocalizedValue().ToUpper())
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.XAxisDown;
                }
                else if (((Synapse3.Model.SensitivityModel)getSetObjIBaseModel).SelectedType.Type.Trim().ToUpper() == SensitivityAssignmentType.Y_AXIS_DOWN.GetLocalizedValue().ToUpper())
                {
                    objMapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.YAxisDown;
                }
            }
            else if (getSetObjIBaseModel.GetType() == typeof(Synapse3.Model.MacrosConfigrationModel))
            {
                // Macro assignments fill only the mapping. The button's Assignment, IsMapped and
                // AssignmentValue keep their previous values, and the only binding update is the
                // one at the end.
                Synapse3.Model.MacrosConfigrationModel objMacrosConfigurationModel = getSetObjIBaseModel as Synapse3.Model.MacrosConfigrationModel;

                objMapping.IsDefault = false;
                objMapping.MappingGroup = MappingGroup.Macro;
                objMapping.MacroGroup = new MacroGroup();
                // The macro is referenced by its Guid together with the repeat count from the
                // model.
                objMapping.MacroGroup.Id = objMacrosConfigurationModel.SelectedMacro.Guid;
                objMapping.MacroGroup.RepeatCount = objMacrosConfigurationModel.RepeatCount;
                // Playback option text is matched upper-cased but untrimmed. The chain stops at
                // the first match, and text that matches none keeps the new MacroGroup's option.
                if (objMacrosConfigurationModel.SelectedPlybackOption.Option.ToUpper() == PlayBackOptionsEnum.StopMacro.GetLocalizedValue().ToUpper())
                {
                    objMapping.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.StopMacro;
                }
                else if (objMacrosConfigurationModel.SelectedPlybackOption.Option.ToUpper() == PlayBackOptionsEnum.RepeatUntilKeyUp.GetLocalizedValue().ToUpper())
                {
                    objMapping.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.RepeatUntilKeyUp;
                }
                else if (objMacrosConfigurationModel.SelectedPlybackOption.Option.ToUpper() == PlayBackOptionsEnum.ToggleRepeat.GetLocalizedValue().ToUpper())
                {
                    objMapping.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.ToggleRepeat;
                }
                else if (objMacrosConfigurationModel.SelectedPlybackOption.Option.ToUpper() == PlayBackOptionsEnum.ToggleMouseLock.GetLocalizedValue().ToUpper())
                {
                    objMapping.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.ToggleMouseLock;
                }
                else if (objMacrosConfigurationModel.SelectedPlybackOption.Option.ToUpper() == PlayBackOptionsEnum.RepeatWhileHeld.GetLocalizedValue().ToUpper())
                {
                    objMapping.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.RepeatWhileHeld;
                }
            }
            else if (getSetObjIBaseModel.GetType() == typeof(Synapse3.Model.LaunchProgramsModel))
            {
                // Launch assignments hold either a program or a website. SelectedProgram is
                // checked first, so the program wins when both flags are set. An empty path or
                // address leaves obj.AssignmentValue as it was.
                obj.Assignment = UtilityFunctions.GetStringValue(AssignmentType.LaunchPrograms);
                obj.IsMapped = true;
                if (((Synapse3.Model.LaunchProgramsModel)getSetObjIBaseModel).SelectedProgram)
                {
                    if (((Synapse3.Model.LaunchProgramsModel)getSetObjIBaseModel).ProgramPath != "")
                    {
                        obj.AssignmentValue = ((Synapse3.Model.LaunchProgramsModel)getSetObjIBaseModel).ProgramPath;
                    }
                }
                else if (((Synapse3.Model.LaunchProgramsModel)getSetObjIBaseModel).SelectedWebsite)
                {
                    if (((Synapse3.Model.LaunchProgramsModel)getSetObjIBaseModel).SiteAddress != "")
                    {
                        obj.AssignmentValue = ((Synapse3.Model.LaunchProgramsModel)getSetObjIBaseModel).SiteAddress;
                    }
                }
                UpdateAssignmentBinding(obj);

                // When the model has no FileName, it is taken from the path in objMapping's
                // current LaunchGroup. This must run before LaunchGroup is replaced below.
                if (((Synapse3.Model.LaunchProgramsModel)getSetObjIBaseModel).FileName == null || ((Synapse3.Model.LaunchProgramsModel)getSetObjIBaseModel).FileName == "")
                {
                    ((Synapse3.Model.LaunchProgramsModel)getSetObjIBaseModel).FileName = objMapping.LaunchGroup.Path;
                }

                objMapping.IsDefault = false;
                objMapping.MappingGroup = MappingGroup.Launch;
                // A new LaunchGroup with a new Guid is created on every save.
                objMapping.LaunchGroup = new LaunchGroup();
                objMapping.LaunchGroup.Id = Guid.NewGuid();
                if (((Synapse3.Model.LaunchProgramsModel)getSetObjIBaseModel).SelectedProgram)
                {
                    if (((Synapse3.Model.LaunchProgramsModel)getSetObjIBaseModel).ProgramPath != "")
                    {
                        // The stored path is FileName, which may differ from the ProgramPath shown
                        // on the button, and the Url is cleared. With an empty ProgramPath, Path
                        // stays as the new LaunchGroup sets it.
                        objMapping.LaunchGroup.Path = ((Synapse3.Model.LaunchProgramsModel)getSetObjIBaseModel).FileName;
                    }
                    objMapping.LaunchGroup.Url = string.Empty;
                }
                else if (((Synapse3.Model.LaunchProgramsModel)getSetObjIBaseModel).SelectedWebsite)
                {
                    if (((Synapse3.Model.LaunchProgramsModel)getSetObjIBaseModel).SiteAddress != "")
                    {
                        // For a website, the Url is stored only when it is non-empty, and the Path
                        // is cleared. With neither flag set, both stay as the new LaunchGroup sets
                        // them.
                        objMapping.LaunchGroup.Url = ((Synapse3.Model.LaunchProgramsModel)getSetObjIBaseModel).SiteAddress;
                    }
                    objMapping.LaunchGroup.Path = string.Empty;
                }

                // Disables the cancel and save buttons once more, as at the start of the method.
                DisableCancelSaveButton();
            }
            else if (getSetObjIBaseModel.GetType() == typeof(Synapse3.Model.MultimediaModel))
            {
                obj.Assignment = UtilityFunctions.GetStringValue(AssignmentType.Multimedia);
                obj.IsMapped = true;
                obj.AssignmentValue = ((Synapse3.Model.MultimediaModel)getSetObjIBaseModel).SelectedFunction.Function;
                UpdateAssignmentBinding(obj);

                // MultimediaGroup is replaced before any matching, so no earlier multimedia
                // setting of objMapping remains.
                objMapping.IsDefault = false;
                objMapping.MappingGroup = MappingGroup.Multimedia;
                objMapping.MultimediaGroup = new MultimediaGroup();

                // The selected text is trimmed and both sides are upper-cased. The chain stops at
                // the first match, and text that matches none keeps the new group's assignment.
                if (((Synapse3.Model.MultimediaModel)getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == MultimediaAssignmentType.PLAY.GetLocalizedValue().ToUpper())
                {
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Play;
                }
                else if (((Synapse3.Model.MultimediaModel)getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == MultimediaAssignmentType.PAUSE.GetLocalizedValue().ToUpper())
                {
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Pause;
                }
                else if (((Synapse3.Model.MultimediaModel)getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == MultimediaAssignmentType.STOP.GetLocalizedValue().ToUpper())
                {
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Stop;
                }
                else if (((Synapse3.Model.MultimediaModel)getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == MultimediaAssignmentType.NEXT.GetLocalizedValue().ToUpper())
                {
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Next;
                }
                else if (((Synapse3.Model.MultimediaModel)getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == MultimediaAssignmentType.PREVIOUS.GetLocalizedValue().ToUpper())
                {
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Prev;
                }
                else if (((Synapse3.Model.MultimediaModel)getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == MultimediaAssignmentType.MUTE.GetLocalizedValue().ToUpper())
                {
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Mute;
                }
                else if (((Synapse3.Model.MultimediaModel)getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == MultimediaAssignmentType.VOLUME_UP.GetLocalizedValue().ToUpper())
                {
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.VolumeUp;
                }
                else if (((Synapse3.Model.MultimediaModel)getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == MultimediaAssignmentType.VolumeDown.GetLocalizedValue().ToUpper())
                {
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.VolumeDown;
                }
                else if (((Synapse3.Model.MultimediaModel)getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == MultimediaAssignmentType.MY_COMPUTER.GetLocalizedValue().ToUpper())
                {

                    // MY_COMPUTER chooses by what the group currently holds: FileExplorer there
                    // gives MyComputer, and anything else gives FileExplorer. The group was
                    // created just above, so the outcome rests on its initial assignment.
                    if (objMapping.MultimediaGroup != null)
                    {
                        if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.FileExplorer)
                        {
                            objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.MyComputer;
                        }
                        else
                        {
                            objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.FileExplorer;
                        }
                    }
                }
                else if (((Synapse3.Model.MultimediaModel)getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == MultimediaAssignmentType.EMAIL.GetLocalizedValue().ToUpper())
                {
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Email;
                }
                else if (((Synapse3.Model.MultimediaModel)getSetObjIBaseModel).SelectedFunction.Function.Trim().ToUpper() == MultimediaAssignmentType.CALCULATOR.GetLocalizedValue().ToUpper())
                {
                    objMapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Calculator;
                }
            }
            else if (getSetObjIBaseModel.GetType() == typeof(Synapse3.Model.Windows8CharmsModel))
            {
                obj.Assignment = UtilityFunctions.GetStringValue(AssignmentType.WindowsCharms);
                obj.IsMapped = true;
                obj.AssignmentValue = ((Synapse3.Model.Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm.Name;
                UpdateAssignmentBinding(obj);

                objMapping.IsDefault = false;
                // Charms use MappingGroup.WindowsCharms with a new group created before matching.
                objMapping.MappingGroup = MappingGroup.WindowsCharms;
                objMapping.Windows8CharmsGroup = new Windows8CharmsGroup();

                // Charms are matched with separate if statements rather than else-if, so every
                // comparison runs. If two localized names were equal, the later one would win, and
                // a name that matches none keeps the new group's value.
                if (((Synapse3.Model.Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm.Name.Trim().ToUpper() == Windows8CharmsAssignmentType.Search.GetLocalizedValue().ToUpper())
                {
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Search;
                }

                if (((Synapse3.Model.Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm.Name.Trim().ToUpper() == Windows8CharmsAssignmentType.Share.GetLocalizedValue().ToUpper())
                {
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Share;
                }

                if (((Synapse3.Model.Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm.Name.Trim().ToUpper() == Windows8CharmsAssignmentType.Send.GetLocalizedValue().ToUpper())
                {
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Send;
                }

                if (((Synapse3.Model.Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm.Name.Trim().ToUpper() == Windows8CharmsAssignmentType.Start.GetLocalizedValue().ToUpper())
                {
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Start;
                }

                if (((Synapse3.Model.Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm.Name.Trim().ToUpper() == Windows8CharmsAssignmentType.Devices.GetLocalizedValue().ToUpper())
                {
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Devices;
                }

                if (((Synapse3.Model.Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm.Name.Trim().ToUpper() == Windows8CharmsAssignmentType.Connect.GetLocalizedValue().ToUpper())
                {
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Connect;
                }

                if (((Synapse3.Model.Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm.Name.Trim().ToUpper() == Windows8CharmsAssignmentType.ProjectSetting.GetLocalizedValue().ToUpper())
                {
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.ProjectSetting;
                }

                if (((Synapse3.Model.Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm.Name.Trim().ToUpper() == Windows8CharmsAssignmentType.MetroHome.GetLocalizedValue().ToUpper())
                {
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.MetroHome;
                }

                if (((Synapse3.Model.Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm.Name.Trim().ToUpper() == Windows8CharmsAssignmentType.SwitchApps.GetLocalizedValue().ToUpper())
                {
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.SwitchApps;
                }

                if (((Synapse3.Model.Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm.Name.Trim().ToUpper() == Windows8CharmsAssignmentType.SystemMenu.GetLocalizedValue().ToUpper())
                {
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.SystemMenu;
                }

                if (((Synapse3.Model.Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm.Name.Trim().ToUpper() == Windows8CharmsAssignmentType.CloseApp.GetLocalizedValue().ToUpper())
                {
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.CloseApp;
                }

                if (((Synapse3.Model.Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm.Name.Trim().ToUpper() == Windows8CharmsAssignmentType.CurrentAppNext.GetLocalizedValue().ToUpper())
                {
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.CurrentAppNext;
                }

                if (((Synapse3.Model.Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm.Name.Trim().ToUpper() == Windows8CharmsAssignmentType.CurrentAppPrevious.GetLocalizedValue().ToUpper())
                {
                    objMapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.CurrentAppPrevious;
                }
            }
            else if (getSetObjIBaseModel.GetType() == typeof(Synapse3.Model.WindowsShortcutsModel))
            {
                // Shortcut text is trimmed and compared upper-cased in an else-if chain. Enter and
                // Space map to VK_Enter and VK_Space, and text that matches none keeps the new
                // group's value.
                obj.Assignment = UtilityFunctions.GetStringValue(AssignmentType.WindowsShortcut);
                obj.IsMapped = true;
                obj.AssignmentValue = ((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut;
                UpdateAssignmentBinding(obj);

                objMapping.IsDefault = false;
                objMapping.MappingGroup = MappingGroup.WindowsShortCuts;
                objMapping.WindowsShortcutGroup = new WindowsShortcutGroup();
                if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.ALT_F4.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Alt_F4;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.ALT_TAB.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Alt_Tab;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.ALT_TAB_BACKWARD.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Alt_Tab_Backward;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.ALT_TAB_FORWARD.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Alt_Tab_Forward;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.ALT_TAB_MENU.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Alt_Tab_Menu;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.Alt_Shift_Tab.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Alt_Shift_Tab;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.CURSOR_SIZE.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Cursor_Size;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.Collaborative_Translation.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Collaborative_Translation;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.Change_Keyboard_Lanaguage.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Change_Keyboard_Language;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.Change_Text_Writing_Direction.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Change_Text_Writing_Direction;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.CONTRAST_CHANGE.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Contrast_Change;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.Copy.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Copy;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.CUT.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Cut;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.Previous_Input_Language.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Previous_Input_Language;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.PASTE.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Paste;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.Paste_As_Plain_Text.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Paste_As_Plain_Text;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.Paste_Special.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Paste_Special;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.Redo.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Redo;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.Undo.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Undo;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.Enter.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.VK_Enter;
                }
                else if (((Synapse3.Model.WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut.Trim().ToUpper() == WindowsShortcutAssignmentType.Space.GetLocalizedValue().ToUpper())
                {
                    objMapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.VK_Space;
                }
            }
            else if (getSetObjIBaseModel.GetType() == typeof(Synapse3.Model.DisableModel))
            {
                // Disable and HyperShift carry only their MappingGroup. The button text is the
                // localized Disable text or the HyperShift string value.
                obj.Assignment = UtilityFunctions.GetStringValue(AssignmentType.Disable);
                obj.IsMapped = true;
                obj.AssignmentValue = DisableAssignmentType.Disable.GetLocalizedValue();
                UpdateAssignmentBinding(obj);

                objMapping.IsDefault = false;
                objMapping.MappingGroup = MappingGroup.Disable;
            }
            else if (getSetObjIBaseModel.GetType() == typeof(Synapse3.Model.HypershiftModel))
            {
                obj.Assignment = UtilityFunctions.GetStringValue(AssignmentType.HyperShift);
                obj.IsMapped = true;
                obj.AssignmentValue = UtilityFunctions.GetStringValue(HyperShiftAssignmentType.HyperShift);
                UpdateAssignmentBinding(obj);

                objMapping.IsDefault = false;
                // A HyperShift assignment on a profile outside dual mode gets extra handling after
                // the first save, further down.
                objMapping.MappingGroup = MappingGroup.HyperShift;
            }

            // Every type except lighting switches shows the customize-tab busy animation, when it
            // exists, and records the profile as processing. Nothing in this method's own body
            // removes the id or hides the animation again.
            if (getSetObjIBaseModel.GetType() != typeof(Synapse3.Model.SwitchLightingModel))
            {
                if (customizeTabBusyAnimation != null)
                    customizeTabBusyAnimation.Visibility = Visibility.Visible;

                // The id comes from objMouseVM.SelectedProfile's DeviceProfile, while the
                // payload's Profile was taken from GetMouse.SelectedProfile.
                UtilityFunctions.OBMProcessingProfilesIds.Add(objMouseVM.SelectedProfile.DeviceProfile.ProfileId);
            }

            // The unsaved-changes popup is closed, when it exists, before the mapping is sent.
            if (popButtonAssignmentDirtyChanges != null)
                popButtonAssignmentDirtyChanges.IsOpen = false;

            // For every type except keyboard and mouse functions, oldButtonActionBaseModel becomes
            // a copy of the model just saved. Those two had their old model updated field by field
            // in their own branches.
            if (getSetObjIBaseModel.GetType() != typeof(Synapse3.Model.KeyboardFunctionModel) && getSetObjIBaseModel.GetType() != typeof(Synapse3.Model.MouseFunctionModel))
                oldButtonActionBaseModel = getSetObjIBaseModel.Copy();

            // The top view is put into its disabled state before the service calls.
            objMouseTopViewControl.SetDisabledState();
            // IsHyperShift follows the profile's dual-mode flag. If the default branch swapped
            // objMapping for an entry of _defaultMappings, this write also lands on that entry.
            if (objMouseVM.GetMouse.SelectedProfile.IsDualMode)
            {
                objMapping.IsHyperShift = true;
            }
            else
            {
                objMapping.IsHyperShift = false;
            }

            // mappings carries just this one mapping for the current device and profile.
            mappings.MappingList.Add(objMapping);
            
            // First save, with only the one mapping. objMapping stays in mappings.MappingList, so
            // any later change to objMapping is included if mappings is sent again.
            objMappingClient.Set(mappings);
                       
            // The device's full mapping list is reloaded, so the checks below see what the service
            // now holds rather than the list the template came from.
            objKeyMappingList = objMappingClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);

            // Outside dual mode, if the button's ButtonAssignmentModel is a HypershiftModel, the
            // HyperShift-layer entry for the same hardware key is turned back into a default. It
            // gets either a Sensitivity group or a Mouse group, copied from the _defaultMappings
            // entry that IsSameKey matches. The whole list is then saved.
            if (!objMouseVM.GetMouse.SelectedProfile.IsDualMode)
            {
                if (obj.ButtonAssignmentModel != null)
                {
                    if (obj.ButtonAssignmentModel.GetType() == typeof(Synapse3.Model.HypershiftModel))
                    {
                        // The query is deferred, so each FirstOrDefault below re-runs it. It keeps
                        // returning the same entry because its filter reads only the input keys
                        // and IsHyperShift, and this block only ever sets IsHyperShift to true.
                        var objMappinglocal = objKeyMappingList.MappingList.Where(p => (p.MouseInput.ToString().Equals(hardwareKey) || p.DKMInput.ToString().Equals(hardwareKey)) && p.IsHyperShift);
                        var objDefMapping = _defaultMappings.MappingList.FirstOrDefault(p => p.IsSameKey(objMappinglocal.FirstOrDefault()));

                        // The first test reads the looked-up entry's DKMInput. The DPI-cycling
                        // test reads objMapping's DKMInput, from the mapping sent in the first
                        // save.
                        if (objMappinglocal.FirstOrDefault().DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.BTN__SENSITIVITY) || objMapping.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.BTN_DPI_CYCLING))
                        {
                            objMappinglocal.FirstOrDefault().MappingGroup = MappingGroup.Sensitivity;
                            // objDefMapping?. yields null when no default entry has the same key,
                            // in which case the group is set to null.
                            objMappinglocal.FirstOrDefault().SensitivityGroup = objDefMapping?.SensitivityGroup;
                        }
                        else
                        {
                            objMappinglocal.FirstOrDefault().MappingGroup = MappingGroup.Mouse;
                            objMappinglocal.FirstOrDefault().MouseGroup = objDefMapping?.MouseGroup;
                        }

                        // The entry is marked as default and kept on the HyperShift layer.
                        objMappinglocal.FirstOrDefault().IsDefault = true;
                        objMappinglocal.FirstOrDefault().IsHyperShift = true;

                        // objKeyMappingList is sent whole, carrying the edited entry.
                        objMappingClient.Set(objKeyMappingList);
                    }
                }
            }


            // A new HyperShift assignment outside dual mode also needs a HyperShift-layer entry
            // for its key. If none is stored, the first payload is sent again with IsHyperShift
            // set. Otherwise the stored entry is changed in place and the full list is saved.
            if (!objMouseVM.GetMouse.SelectedProfile.IsDualMode && objMapping.MappingGroup == MappingGroup.HyperShift)
            {
                var objMappinglocal = objKeyMappingList.MappingList.Where(p => (p.MouseInput.ToString().Equals(hardwareKey) || p.DKMInput.ToString().Equals(hardwareKey)) && p.IsHyperShift);
                // Count() runs the query once and FirstOrDefault runs it again, both against the
                // list reloaded after the first save.
                if (objMappinglocal.Count() == 0)
                {
                    objMapping.IsHyperShift = true;
                    // mappings still holds objMapping as its only item, so this resends the first
                    // payload with IsHyperShift now true.
                    objMappingClient.Set(mappings);
                }
                else
                {
                    // The existing HyperShift entry is marked non-default and given the HyperShift
                    // group; objMapping itself is not resent.
                    objMappinglocal.FirstOrDefault().IsDefault = false;

                    objMappinglocal.FirstOrDefault().MappingGroup = MappingGroup.HyperShift;

                    objMappingClient.Set(objKeyMappingList);
                }
            }

            // Reloaded again, so objKeyMappingList reflects any second save above before key
            // status and cycling are updated.
            objKeyMappingList = objMappingClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);

            // Key status is reloaded with the profile's dual-mode flag as the argument.
            if (objMouseVM.GetMouse.SelectedProfile.IsDualMode)
            {
                LoadKeysStatus(true);
            }
            else
            {
                LoadKeysStatus(false);
            }


            // The button binding is refreshed once more for every type. For the InterDevice,
            // SwitchProfile and Macro branches, this is the only refresh in the method.
            UpdateAssignmentBinding(obj);
            // Passes the freshly loaded list to the view model's cycle-up check for the active
            // profile.
            objMouseVM.CanCycleUpOBMProfileForActiveProfile(objKeyMappingList);
        }
    }
}
