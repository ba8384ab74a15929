/*
 * Turns a saved button assignment back into the editing model shown for one button.
 * UpdateAssignmentUI first resets the shared warning state. It then picks a branch by comparing
 * the function name with localized resource strings, ignoring case, and builds that function's
 * model from the assignment string. Most branches store the model in GetSetObjIBaseModel and a
 * Copy() result in oldButtonActionBaseModel, attach a PropertyChanged handler where the function
 * has one, and build a Mapping whose validity check decides whether InvalidOBMFunctionMsg is
 * shown. Macro assignments go to UpdateMacroSettings, and an unknown function name falls back to
 * plain DefaultModel instances.
 */
namespace Ixtelin.Mouse.UI
{
    using Contract.Common;
    using Contract.KeymappingsLib;
    using Contract.LightingEffectsLib;
    using Contract.MappingsLib;
    using Ixtelin.Synapse3.ButtonAssignment;
    using Ixtelin.Synapse3.Common;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface,IMacro
    {
        /// <summary>
        /// To load basemodel for the choosen function and assigns old basemodel when user presseses cancel
        /// </summary>
        /// <param name="functionName">Chosen function</param>
        /// <param name="assignment"> Varaible holds Assignment value</param>
        public void UpdateAssignmentUI(string functionName, string assignment)
        {
            // These three resets come first because the branches below only ever raise warnings.
            // They set InvalidOBMFunctionMsg to Visible, move CanSwitchProfiles.Tag away from
            // CanSwitch, or pass a parsed action to ShowOnBoardMemoryProfileMessage. Without the
            // reset, a warning left by the previously shown function would stay on screen for a
            // function that raises none. Minimum_Invalid_Value is the same action the interdevice
            // branch uses for its no-selection default.
            this.CanSwitchProfiles.Tag = CanSwitchProfilesMessage.CanSwitch;
            this.ShowOnBoardMemoryProfileMessage(InterDevice_ProfileNavigationAssignment.Minimum_Invalid_Value);
            // Every branch test below calls ToUpper on functionName and ToString on the result of
            // TryFindResource, which returns null for a missing key. So functionName must be
            // non-null, and each resource key tested before the matching branch must exist. Tests
            // run in order and the first match wins. A name that differs from the resource text
            // only in letter case still selects that branch.
            this.InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
            //// To load model of default function an call its propert chages
            if (functionName.ToUpper().Equals(Application.Current.TryFindResource("Function_DEFAULT").ToString().ToUpper()))
            {
                // A Default assignment is taken whole as the key, with no splitting. An empty
                // assignment leaves DefaultKey as the new model sets it.
                Synapse3.Model.DefaultModel objDefaultModel = new Synapse3.Model.DefaultModel();
                if (assignment != string.Empty)
                {
                    objDefaultModel.DefaultKey = assignment;
                }

                // Every branch except Macro sets both GetSetObjIBaseModel and
                // oldButtonActionBaseModel before returning. Default attaches no PropertyChanged
                // handler and builds no Mapping, so the warning stays collapsed from the reset.
                this.GetSetObjIBaseModel = objDefaultModel;
                this.oldButtonActionBaseModel = objDefaultModel.Copy();
            }

            //// To load model of Mouse function and call its propert chages
            else if (functionName.ToUpper().Equals(Application.Current.TryFindResource("Function_MOUSE_FUNCTION").ToString().ToUpper()))
            {
                // With an empty assignment the lookup below is skipped, and SelectedFunction keeps
                // the value the model gives it. The Id tests further down read SelectedFunction
                // either way, so it must be non-null by then.
                Synapse3.Model.MouseFunctionModel objMouseFunctionModel = new Synapse3.Model.MouseFunctionModel();
                if (assignment != string.Empty)
                {
                    // Matched case-insensitively by function name. When no name matches, the first
                    // function is selected.
                    objMouseFunctionModel.SelectedFunction = objMouseFunctionModel.Functions.Find(a => a.Function.ToUpper() == assignment.ToUpper()) ?? objMouseFunctionModel.Functions[0];
                }

                this.GetSetObjIBaseModel = objMouseFunctionModel;
                this.oldButtonActionBaseModel = objMouseFunctionModel.Copy();
                // The handler is attached to the model just built, not to its copy, so only edits
                // on the displayed model reach MouseModel_PropertyChanged. Each call creates a new
                // model, so handlers do not pile up on one instance across repeated calls.
                this.GetSetObjIBaseModel.PropertyChanged += this.MouseModel_PropertyChanged;

                // The Mapping exists only for the on-board memory check below. The Id chain turns
                // the selected function's Id into a MouseAssignment: Id 0 gives LeftMouse, 5 gives
                // Forward, and 9 gives ScrollRight. An Id outside 0 to 9 matches no branch and
                // leaves MouseAssignment as the Mapping sets it.
                Mapping mapping = new Mapping
                {
                    MappingGroup = MappingGroup.MouseGroup
                };

                if (objMouseFunctionModel.SelectedFunction.Id == 0)
                {
                    mapping.MouseGroup.MouseAssignment = MouseAssignment.LeftMouse;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 1)
                {
                    mapping.MouseGroup.MouseAssignment = MouseAssignment.RightMouse;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 2)
                {
                    mapping.MouseGroup.MouseAssignment = MouseAssignment.DoublClick;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 3)
                {
                    mapping.MouseGroup.MouseAssignment = MouseAssignment.MiddleMouse;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 4)
                {
                    mapping.MouseGroup.MouseAssignment = MouseAssignment.Backward;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 5)
                {
                    mapping.MouseGroup.MouseAssignment = MouseAssignment.Forward;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 6)
                {
                    mapping.MouseGroup.MouseAssignment = MouseAssignment.ScrollUp;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 7)
                {
                    mapping.MouseGroup.MouseAssignment = MouseAssignment.ScrollDown;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 8)
                {
                    mapping.MouseGroup.MouseAssignment = MouseAssignment.ScrollLeft;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 9)
                {
                    mapping.MouseGroup.MouseAssignment = MouseAssignment.ScrollRight;
                }

                // The model stays assigned whatever UtilityFunctions.IsValid returns. Validation
                // only controls whether InvalidOBMFunctionMsg appears.
                if (!UtilityFunctions.IsValid(mapping))
                {
                    this.InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }

            //// To load model of keyboard function an call its propert chages
            else if (functionName.ToUpper().Equals(Application.Current.TryFindResource("Function_KEYBOARD_FUNCTION").ToString().ToUpper()))
            {
                Synapse3.Model.KeyboardFunctionModel objKeyboardFunctionModel = new Synapse3.Model.KeyboardFunctionModel();

                // The keyboard rebind ignores assignment. It is read back from the focused
                // button's key (ButtonAction, set whether the button was picked in the list or on
                // the device view) and from whether the profile is in dual mode.
                objKeyboardFunctionModel.RebindKeyTo = this._keyboardFunctionCommon.GetKeyboardFunctionAssignmentValue(new ButtonKeyAssignment { ButtonKey = ApplicationSetting.GetApplicationSettingInstance().ButtonAction, IsHyperShift = this.objMouseVM.GetMouse.SelectedProfile.IsDualMode });

                // Keyboard rebinds attach no PropertyChanged handler and build no Mapping, so the
                // warning stays collapsed from the reset at the top.
                this.GetSetObjIBaseModel = objKeyboardFunctionModel;
                this.oldButtonActionBaseModel = objKeyboardFunctionModel.Copy();
            }

            //// To load model of Text function and call its propert chages
            else if (functionName.ToUpper().Equals(Application.Current.TryFindResource("Function_Text").ToString().ToUpper()))
            {
                // The text assignment is stored as given, with no parsing or splitting. An empty
                // assignment leaves TextValue as the model sets it.
                var objTextModel = new Synapse3.Model.TextFunctionModel();
                if (assignment != string.Empty)
                {
                    objTextModel.TextValue = assignment;
                }

                this.GetSetObjIBaseModel = objTextModel;
                this.oldButtonActionBaseModel = objTextModel.Copy();

                //// To show message that the text assignment is not stored in on-board memory
                this.InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
            }

            //// To load Model of Sensitivity Function and calls its propert changes
            else if (functionName.ToUpper().Equals(Application.Current.TryFindResource("Function_SENSITIVITY").ToString().ToUpper()))
            {
                Synapse3.Model.SensitivityModel objSensitivityModel = new Synapse3.Model.SensitivityModel(false);
                // In dual mode, the type with TypeId 3 (mapped below to SwitchState) is removed
                // before anything is selected. A saved assignment naming that type then finds no
                // match and starts on the first entry, as a new assignment does.
                if (this.objMouseVM.GetMouse.SelectedProfile.IsDualMode)
                {
                    // The same Where lookup runs twice: once to test for an entry with TypeId 3,
                    // and once to fetch it for Remove. If several entries had TypeId 3, only the
                    // first would be removed.
                    if (objSensitivityModel.SensitivityTypes.Where(x => x.TypeId == 3).FirstOrDefault() != null)
                    {
                        objSensitivityModel.SensitivityTypes.Remove(objSensitivityModel.SensitivityTypes.Where(x => x.TypeId == 3).FirstOrDefault());
                    }
                }

                //// Assign this if condition when ever system resetted with existing profile
                if (assignment != string.Empty)
                {
                    // The saved sensitivity string is pipe-separated, with the type name first.
                    // For clutch it is "<type>|True|800|800", giving XY enabled with X 800 and Y
                    // 800. Convert.ToBoolean accepts only true or false in any case, and
                    // Convert.ToInt32 throws on non-numeric text. Types other than clutch use only
                    // field 0, and so does a default clutch (its button holds a DefaultModel).
                    string[] assignmentValue = assignment.Split('|');
                    // Split always returns at least one element, so field 0 exists even without a
                    // pipe. A string with no pipe makes field 0 the whole assignment, and the
                    // Length > 3 test then skips the clutch block. Find compares type names
                    // ignoring case, and ?? falls back to the first remaining entry.
                    objSensitivityModel.SelectedType = objSensitivityModel.SensitivityTypes.Find(a => a.Type.ToUpper() == assignmentValue[0].ToUpper()) ?? objSensitivityModel.SensitivityTypes[0];
                    // Clutch fields are read only when the string has at least four fields and
                    // field 0 equals the Sensitivity_Clutch resource text, ignoring case. A clutch
                    // string with fewer fields keeps the Stage values the model starts with. For
                    // example, "<clutch>|False|400|1600" turns XY off and sets X to 400 and Y to
                    // 1600.
                    if (assignmentValue.Length > 3 && assignmentValue[0].ToUpper() == Application.Current.TryFindResource("Sensitivity_Clutch").ToString().ToUpper())
                    {
                        objSensitivityModel.Stage.IsXYSensitivityEnabled = Convert.ToBoolean(assignmentValue[1]);
                        objSensitivityModel.Stage.XValue = Convert.ToInt32(assignmentValue[2]);
                        objSensitivityModel.Stage.YValue = Convert.ToInt32(assignmentValue[3]);
                    }
                }
                else
                {
                    objSensitivityModel.SelectedType = objSensitivityModel.SensitivityTypes[0];  //// To set select pen function in datatemplate control of Sensitivity
                }

                this.GetSetObjIBaseModel = objSensitivityModel;
                this.oldButtonActionBaseModel = objSensitivityModel.Copy();
                this.GetSetObjIBaseModel.PropertyChanged += this.SensitivityModel_PropertyChanged;

                // The TypeId chain maps 0 to Default, 1 to Minimum, 2 to Maximum, 3 to
                // SwitchState, 4 to Clutch and 5 to CycleState. Any other TypeId leaves
                // SensitivityAssignment as the Mapping sets it. For example, a saved clutch type
                // with TypeId 4 is checked as SensitivityAssignment.Clutch.
                Mapping mapping = new Mapping { MappingGroup = MappingGroup.SensitivityGroup };
                if (objSensitivityModel.SelectedType.TypeId == 0)
                {
                    mapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Default;
                }
                else if (objSensitivityModel.SelectedType.TypeId == 1)
                {
                    mapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Minimum;
                }
                else if (objSensitivityModel.SelectedType.TypeId == 2)
                {
                    mapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Maximum;
                }
                else if (objSensitivityModel.SelectedType.TypeId == 3)
                {
                    mapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.SwitchState;
                }
                else if (objSensitivityModel.SelectedType.TypeId == 4)
                {
                    mapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Clutch;
                }
				else if (objSensitivityModel.SelectedType.TypeId == 5)
                {
                    mapping.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.CycleState;
                }

                var focussedButton = this.objMouseVM.SelectedProfile.GetSetButtonGroup.SelectMany(x => x.ButtonList).Where(key => key.IsFocused).FirstOrDefault();

                // The sensitivity mapping is checked with IsValidExtension. The mouse, multimedia,
                // charms, shortcut and lightpac branches use IsValid instead.
                if (!UtilityFunctions.IsValidExtension(mapping))
                {
                    this.InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }

            //// To load Model of Interdevice Function and calls its propert changes
            else if (functionName.ToUpper().Equals(Application.Current.TryFindResource("Function_INTERDEVICE").ToString().ToUpper()))
            {
                // The model is built with the profile's dual-mode flag. ConnectedDevices is filled
                // before the assignment is parsed, because the parsing below searches that list
                // and may extend it.
                var objInterdeviceModel = new Synapse3.Model.InterdeviceModel(this.objMouseVM.GetMouse.SelectedProfile.IsDualMode);
                objInterdeviceModel.ConnectedDevices = Synapse3.InterdeviceControl.InterdeviceHelper.GetConnectedDevices(false);

                // Set KeyMap Enable, Default
                objInterdeviceModel.SwitchLightpacsKeymap = false;
                // Both lightpac switches start cleared. Only a saved keymap or profile switch that
                // has exactly six fields turns one of them back on.
                objInterdeviceModel.SwitchLightpacsProfile = false;

                // A saved interdevice string is pipe-separated: field 0 is the product ID, field 1
                // the edition ID and field 2 the option text, with option-specific fields from 3
                // on. So fields 0 to 2 must exist. For example, "<pid>|<eid>|<keymap
                // option>|SWITCHKEYMAP|<keymap guid>|<lightpac guid>" has six fields, so the
                // lightpac is loaded as well.
                if (assignment != string.Empty)
                {
                    // This is to load values from existing profile
                    objInterdeviceModel.ValuesToBeLoaded = true;

                    // Set Each value from existing profile
                    string[] assignmentValue = assignment.Split('|');
                    // Fields 0 and 1 go through Convert.ToUInt16, which throws on non-numeric text
                    // or values above 65535, and they are parsed again for each device compared. A
                    // saved device that is not in the connected list gets a placeholder entry, so
                    // the FirstOrDefault lookup after this block still finds it.
                    if (!objInterdeviceModel.ConnectedDevices.Any(p => p.Device.Product_ID == Convert.ToUInt16(assignmentValue[0]) && p.Device.Edition_ID == Convert.ToUInt16(assignmentValue[1])))
                    {
                        var device = new Device
                        {
                            Product_ID = Convert.ToUInt16(assignmentValue[0]),
                            Edition_ID = Convert.ToUInt16(assignmentValue[1]),
                            Name = string.Empty
                        };

                        // Resources for the placeholder are added before its name is looked up
                        // under the key "<product>_<edition>"; product 1234 with edition 2 gives
                        // the key "1234_2". A missing or empty name falls back to the
                        // DeviceNotFound resource. That lookup uses FindResource, which throws if
                        // the key is absent.
                        UtilityFunctions.AddDeviceResources(device);
                        device.Name = Application.Current.TryFindResource(device.Product_ID + "_" + device.Edition_ID)?.ToString();
                        if (string.IsNullOrEmpty(device.Name))
                        {
                            device.Name = Application.Current.FindResource("DeviceNotFound").ToString();
                        }

                        // The placeholder is added with Enabled false. The list is then re-sorted
                        // with each entry's CompareTo, so the placeholder takes its ordered place
                        // among the connected devices.
                        objInterdeviceModel.ConnectedDevices.Add(new ConnectedDevice
                        {
                            Device = device,
                            Enabled = false
                        });
                        UtilityFunctions.Sort(objInterdeviceModel.ConnectedDevices, (a, b) => a.CompareTo(b));
                    }

                    // Load Selected Device on OBM Device ComboBox.
                    objInterdeviceModel.SelectedDevice = objInterdeviceModel.ConnectedDevices.FirstOrDefault(p => p.Device.Product_ID == Convert.ToUInt16(assignmentValue[0]) && p.Device.Edition_ID == Convert.ToUInt16(assignmentValue[1]));
                    // IsSelectedDeviceMapped is true whenever a saved string is read, even when
                    // the device came from a placeholder. The option that follows is a new
                    // InterdeviceOptions carrying only the saved text. The branches after it
                    // compare that text with the option resources exactly, case included.
                    objInterdeviceModel.IsSelectedDeviceMapped = true;

                    // Load Selected Option in OBM device's Option ComboBox.
                    objInterdeviceModel.SelectedOption = new Synapse3.Model.InterdeviceOptions { Option = assignmentValue[2] };

                    // Set the Loaded Value as default assignment
                    if (objInterdeviceModel.SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                    {
                        // Field 3 names the sensitivity type, matched ignoring case. There is no
                        // fallback to the first entry, so an unknown name leaves SelectedType
                        // null. For clutch, fields 4 to 6 are read without a length check and must
                        // exist. For example, "...|<clutch>|True|800|1200" turns XY on with X 800
                        // and Y 1200.
                        objInterdeviceModel.ObjSensitivityModel.SelectedType = objInterdeviceModel.ObjSensitivityModel.SensitivityTypes.Find(a => a.Type.ToUpper() == assignmentValue[3].ToUpper());
                        if (assignmentValue[3].ToUpper() == Application.Current.TryFindResource("Sensitivity_Clutch").ToString().ToUpper())
                        {
                            objInterdeviceModel.ObjSensitivityModel.Stage.IsXYSensitivityEnabled = Convert.ToBoolean(assignmentValue[4]);
                            objInterdeviceModel.ObjSensitivityModel.Stage.XValue = Convert.ToInt32(assignmentValue[5]);
                            objInterdeviceModel.ObjSensitivityModel.Stage.YValue = Convert.ToInt32(assignmentValue[6]);
                        }
                    }
                    else if (objInterdeviceModel.SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString())
                    {
                        // Field 3 is a fixed tag, compared with case kept. SWITCHKEYMAP carries a
                        // keymap GUID in field 4, plus a lightpac GUID in field 5 when the string
                        // has exactly six fields. KEYMAPNAVIGATION carries a navigation name in
                        // field 4. Any other tag reaches the default case and leaves the action as
                        // the model set it.
                        string option = assignmentValue[3];
                        switch (option)
                        {
                            case "SWITCHKEYMAP":
                                // new Guid throws FormatException on text that is not a GUID. Only
                                // Id is set on the Keymapping and only Guid on the
                                // LightingEffects, so these objects identify the saved items by ID
                                // alone.
                                Guid keyMapID = new Guid(assignmentValue[4]);
                                objInterdeviceModel.SelectedKeyMappingProfile = new Keymapping { Id = keyMapID };
                                objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.KeyMap_SwitchKeyMap;
                                if (assignmentValue.Length == 6)
                                {
                                    Guid lightPacId = new Guid(assignmentValue[5]);
                                    objInterdeviceModel.SelectedLightPac = new LightingEffects { Guid = lightPacId };
                                    objInterdeviceModel.SwitchLightpacsKeymap = true;
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.KeyMap_SwitchKeyMap;
                                }

                                break;
                            case "KEYMAPNAVIGATION":
                                // Field 4 is compared exactly with the text GetLocalizedValue
                                // returns for each of the four keymap actions. A field 4 that
                                // matches none leaves SelectedProfileAction unchanged.
                                if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.KeyMap_Next))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.KeyMap_Next;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.KeyMap_Previous))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.KeyMap_Previous;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.KeyMap_Cycle_Forward))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.KeyMap_Cycle_Forward;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.KeyMap_Cycle_Reverse))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.KeyMap_Cycle_Reverse;
                                }

                                break;
                            default:
                                break;
                        }
                    }
                    else if (objInterdeviceModel.SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString())
                    {
                        // Profile options follow the keymap pattern. PROFILENAVIGATION compares
                        // field 4 with the GetLocalizedValue text of four profile actions.
                        // SWITCHPROFILE reads a profile GUID from field 4 into a Profile carrying
                        // only ProfileId, and, with exactly six fields, a lightpac GUID from field
                        // 5, which sets SwitchLightpacsProfile.
                        string option = assignmentValue[3];
                        switch (option)
                        {
                            case "PROFILENAVIGATION":
                                if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Profile_Cycle_Forward))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Profile_Cycle_Forward;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Profile_Next))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Profile_Next;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Profile_Cycle_Reverse))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Profile_Cycle_Reverse;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Profile_Previous))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Profile_Previous;
                                }

                                break;
                            case "SWITCHPROFILE":
                                Guid profileID = new Guid(assignmentValue[4]);
                                objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Profile_SwitchProfile;
                                objInterdeviceModel.SelectedProfile = new Profile { ProfileId = profileID };
                                if (assignmentValue.Length == 6)
                                {
                                    Guid lightPacId = new Guid(assignmentValue[5]);
                                    objInterdeviceModel.SelectedLightPac = new LightingEffects { Guid = lightPacId };
                                    objInterdeviceModel.SwitchLightpacsProfile = true;
                                }

                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // Set Selected Device on OBM Device ComboBox. By Default its the first entry.
                    // This is to set default assignment values in OBM UI for a device
                    objInterdeviceModel.SelectedDevice = objInterdeviceModel.ConnectedDevices.FirstOrDefault();

                    // This is to make UI showing default values.
                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Minimum_Invalid_Value;
                    // With no saved string, the first connected device is preselected, or null
                    // when none are connected, and IsSelectedDeviceMapped is false.
                    objInterdeviceModel.IsSelectedDeviceMapped = false;
                }

                // Load the Loaded/Default values in OBM UI.
                this.InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                // Interdevice always shows InvalidOBMFunctionMsg. Unlike most branches,
                // GetSetObjIBaseModel receives a Copy() result rather than the model built above,
                // and oldButtonActionBaseModel receives a second, separate Copy() call. So the
                // handler is attached to the object held in GetSetObjIBaseModel, not to
                // objInterdeviceModel.
                this.GetSetObjIBaseModel = objInterdeviceModel.Copy();
                this.oldButtonActionBaseModel = objInterdeviceModel.Copy();
                this.GetSetObjIBaseModel.PropertyChanged += this.InterdeviceModel_PropertyChanged;
            }

            //// To load Model of Macro Function and calls its propert changes
            else if (functionName.ToUpper().Equals(Application.Current.TryFindResource("Function_MACRO").ToString().ToUpper()))
            {
               // Apart from the reset at the top, this method sets no model field, handler or
               // warning for macros. Everything else for a macro rests on UpdateMacroSettings.
               this.UpdateMacroSettings(assignment);
            }

            //// To load Model of Switch Profile Function and calls its propert changes
            else if (functionName.ToUpper().Equals(Application.Current.TryFindResource("Function_SWITCH_PROFILE").ToString().ToUpper()))
            {
                Synapse3.Model.SwitchProfileModel objSwitchProfileModel = new Synapse3.Model.SwitchProfileModel();
                // Profiles are fetched for the current device's handle, and the profile being
                // edited is removed, so a switch can only target a different profile. Remove uses
                // the list's equality check and does nothing if the current profile is not found.
                objSwitchProfileModel.AllProfiles = this.objProfileControllerClient.GetProfilesByDeviceHandle(Synapse3.Common.ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
                objSwitchProfileModel.AllProfiles.Remove(this.objCurrentSelectedProfile);
                objSwitchProfileModel.SwitchLightpacsProfile = false;
                // The remaining profiles are sorted by Name and the first is preselected; profiles
                // named B, A and C leave A selected. With no other profiles, the selection stays
                // as the model sets it.
                if (objSwitchProfileModel.AllProfiles.Count > 0)
                {
                    objSwitchProfileModel.AllProfiles = objSwitchProfileModel.AllProfiles.OrderBy(q => q.Name).ToList();
                    objSwitchProfileModel.SelectedProfile = objSwitchProfileModel.AllProfiles[0];
                }

                // The assignment is first compared with the GetLocalizedValue text of the four
                // navigation actions. Only a non-empty string that matches none of them is parsed
                // as a saved switch.
                if (assignment == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Profile_Cycle_Forward))
                {
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Profile_Cycle_Forward;
                }
                else if (assignment == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Profile_Next))
                {
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Profile_Next;
                }
                else if (assignment == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Profile_Cycle_Reverse))
                {
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Profile_Cycle_Reverse;
                }
                else if (assignment == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Profile_Previous))
                {
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Profile_Previous;
                }
                else if (!string.IsNullOrEmpty(assignment))
                {
                    // A saved switch has the form "<field 0>|<profile guid>", with an optional
                    // third field holding a lightpac GUID; field 0 is not read here. The profile
                    // is searched only among the remaining profiles, so the edited profile's GUID,
                    // or any GUID not in that list, gives a null SelectedProfile. new Guid is
                    // built for each profile compared and throws on malformed text.
                    string[] assignmentValue = assignment.Split('|');
                    objSwitchProfileModel.SelectedProfile = objSwitchProfileModel.AllProfiles.FirstOrDefault(P => P.ProfileId == (new Guid(assignmentValue[1])));
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Profile_SwitchProfile;

                    // Count() > 2 means a third field is present. The lightpac is then looked up
                    // by GUID in the model's LightPacs and is null if none matches.
                    if (assignmentValue.Count() > 2)
                    {
                        objSwitchProfileModel.SwitchLightpacsProfile = true;
                        objSwitchProfileModel.SelectedLightPac = objSwitchProfileModel.LightPacs.FirstOrDefault(x => x.Guid == new Guid(assignmentValue[2]));
                    }
                }

                this.GetSetObjIBaseModel = objSwitchProfileModel;
                this.oldButtonActionBaseModel = objSwitchProfileModel.Copy();
                // With no other profile to switch to, the tag becomes SwapProfiles, replacing the
                // CanSwitch value set at the top.
                this.CanSwitchProfiles.Tag = objSwitchProfileModel.AllProfiles.Count > 0 ? CanSwitchProfilesMessage.CanSwitch : CanSwitchProfilesMessage.SwapProfiles;
                // Both the handler and the on-board warning depend on a selected profile. With
                // nothing selected, edits raise no SwitchProfileModel_PropertyChanged calls and
                // the message stays hidden.
                if (!(objSwitchProfileModel.SelectedProfile is null))
                {
                    this.GetSetObjIBaseModel.PropertyChanged += this.SwitchProfileModel_PropertyChanged;
                    this.InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }

                // This call replaces the Minimum_Invalid_Value call at the top with the parsed
                // action. With an empty assignment, the action is whatever the model starts with.
                this.ShowOnBoardMemoryProfileMessage(objSwitchProfileModel.SelectedProfileAction);
            }

            //// Load alll of the current lightpacs and hook up to the propertychanged event.
            else if (functionName.ToUpper().Equals(Application.Current.TryFindResource("Function_Switch").ToString().ToUpper()))
            {
                Synapse3.Model.SwitchLightingModel objSwitchModel = new Synapse3.Model.SwitchLightingModel();
                // The lightpac list is the control's own objLightPacks reference. When it holds
                // entries, the active lightpac, fetched synchronously from effectsClient, is
                // preselected.
                objSwitchModel.AllLightpacs = this.objLightPacks;

                if (objSwitchModel.AllLightpacs != null && objSwitchModel.AllLightpacs.Count > 0)
                {
                    objSwitchModel.SelectedLightpac = this.effectsClient.GetActiveLightPacSync();
                }

                // A saved assignment is a lightpac name, matched exactly with case kept. No match
                // sets SelectedLightpac to null, overriding the active lightpac chosen above.
                if (assignment != string.Empty)
                {
                    var q = from P in this.objLightPacks
                            where (P.Name == assignment)
                            select P;
                    objSwitchModel.SelectedLightpac = q.FirstOrDefault();
                }

                this.GetSetObjIBaseModel = objSwitchModel;
                this.oldButtonActionBaseModel = objSwitchModel.Copy();
                // With no lightpacs, the tag becomes SwapLightpacs instead of CanSwitch.
                this.CanSwitchProfiles.Tag = objSwitchModel.AllLightpacs.Count > 0 ? CanSwitchProfilesMessage.CanSwitch : CanSwitchProfilesMessage.SwapLightpacs;
                // Only a selected lightpac gets the handler and the validity check. Its Mapping
                // carries the lightpac object itself as LightpacGroup.
                if (!(objSwitchModel.SelectedLightpac is null))
                {
                    this.GetSetObjIBaseModel.PropertyChanged += this.SwitchLightingModel_PropertyChanged;

                    // To show error message while assignment is invalid to User like existing write in the ButtonGroup
                    Mapping mapping = new Mapping { MappingGroup = MappingGroup.LightpacGroup, LightpacGroup = objSwitchModel.SelectedLightpac };
                    if (!UtilityFunctions.IsValid(mapping))
                    {
                        this.InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                    }
                }
            }

            //// To load model of Launch program function and call its propert chages
            else if (functionName.ToUpper().Equals(Application.Current.TryFindResource("Function_LAUNCH_PROGRAM").ToString().ToUpper()))
            {
                // Assignment text ending in .exe, in any letter case such as "App.EXE", is taken
                // as a program path. Any other non-empty text becomes the site address. The two
                // Selected flags are always set opposite to each other.
                Synapse3.Model.LaunchProgramsModel objLaunchProgramModel = new Synapse3.Model.LaunchProgramsModel();
                if (assignment != string.Empty)
                {
                    if (assignment.ToLower().EndsWith(".exe"))
                    {
                        objLaunchProgramModel.ProgramPath = assignment;
                        objLaunchProgramModel.SelectedProgram = true;
                        objLaunchProgramModel.SelectedWebsite = false;
                    }
                    else
                    {
                        objLaunchProgramModel.SiteAddress = assignment;
                        objLaunchProgramModel.SelectedProgram = false;
                        objLaunchProgramModel.SelectedWebsite = true;
                    }
                }

                // GetSetObjIBaseModel ends up as a fresh LaunchProgramsModel holding the four
                // parsed values. oldButtonActionBaseModel ends up as the Copy() result of the
                // parsing model. No PropertyChanged handler is attached for this function, and the
                // on-board warning is shown for every launch assignment.
                this.GetSetObjIBaseModel = new Synapse3.Model.LaunchProgramsModel();
                this.oldButtonActionBaseModel = new Synapse3.Model.LaunchProgramsModel();

                (this.GetSetObjIBaseModel as Synapse3.Model.LaunchProgramsModel).ProgramPath = objLaunchProgramModel.ProgramPath;
                (this.GetSetObjIBaseModel as Synapse3.Model.LaunchProgramsModel).SelectedProgram = objLaunchProgramModel.SelectedProgram;
                (this.GetSetObjIBaseModel as Synapse3.Model.LaunchProgramsModel).SiteAddress = objLaunchProgramModel.SiteAddress;
                (this.GetSetObjIBaseModel as Synapse3.Model.LaunchProgramsModel).SelectedWebsite = objLaunchProgramModel.SelectedWebsite;
                this.oldButtonActionBaseModel = objLaunchProgramModel.Copy();

                // To show message which is not validate to launch
                this.InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
            }

            //// To load model of Multimedia function and call its propert chages
            else if (functionName.ToUpper().Equals(Application.Current.TryFindResource("Function_MULTIMEDIA").ToString().ToUpper()))
            {
                Synapse3.Model.MultimediaModel objMultimediaModel = new Synapse3.Model.MultimediaModel();
                if (assignment != string.Empty)
                {
                    // Multimedia functions are matched by name ignoring case, with no fallback. An
                    // assignment naming no listed function leaves SelectedFunction null, yet the
                    // Id chain below needs it set. Ids 0 to 9 map to MultimediaAssignment values,
                    // for example 5 to Multimedia_Volume_UP; any other Id leaves the value unset.
                    objMultimediaModel.SelectedFunction = objMultimediaModel.MultimediaFunctions.Find(a => a.Function.ToUpper() == assignment.ToUpper());
                }

                this.GetSetObjIBaseModel = objMultimediaModel;
                this.oldButtonActionBaseModel = objMultimediaModel.Copy();
                this.GetSetObjIBaseModel.PropertyChanged += this.MultimediaModel_PropertyChanged;
                Mapping mapping = new Mapping { MappingGroup = MappingGroup.MultimediaGroup };
                if (objMultimediaModel.SelectedFunction.Id == 0)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Multimedia_Play_Pause;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 1)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Multimedia_Rewind;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 2)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Multimedia_Next_Track;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 3)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Multimedia_Stop;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 4)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Multimedia_Mute;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 5)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Multimedia_Volume_UP;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 6)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Multimedia_Volume_Down;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 7)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Multimedia_Play_Media;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 8)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Multimedia_Open_Email;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 9)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Multimedia_Open_Webbrowser;
                }

                // As in the mouse branch, only the message depends on this result.
                if (!UtilityFunctions.IsValid(mapping))
                {
                    this.InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }

            //// To load model of Windows8 Charms function and call its propert chages
            else if (functionName.ToUpper().Equals(Application.Current.TryFindResource("Function_WINDOWS_8_CHARMS").ToString().ToUpper()))
            {
                Synapse3.Model.Windows8CharmsModel objWindows8CharmsModel = new Synapse3.Model.Windows8CharmsModel();
                if (assignment != string.Empty)
                {
                    // Charms are matched by Name ignoring case, with no fallback, so SelectedCharm
                    // must be non-null for the Id chain below.
                    objWindows8CharmsModel.SelectedCharm = objWindows8CharmsModel.CharmsList.Find(a => a.Name.ToUpper() == assignment.ToUpper());
                }

                this.GetSetObjIBaseModel = objWindows8CharmsModel;
                this.oldButtonActionBaseModel = objWindows8CharmsModel.Copy();
                this.GetSetObjIBaseModel.PropertyChanged += this.Windows8CharmsModel_PropertyChanged;
                Mapping mapping = new Mapping { MappingGroup = MappingGroup.Windows8CharmsGroup };
                // Ids 0 to 10, 12 and 13 each map to a charm; for example, Id 12 gives
                // Windows_8_ShowAppCommands. Id 11, or any other value, leaves
                // Windows8CharmsAssignment as the Mapping sets it before validation.
                if (objWindows8CharmsModel.SelectedCharm.Id == 0)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Windows_8_Search;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 1)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Windows_8_Share;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 2)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Windows_8_Start;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 3)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Windows_8_Devices;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 4)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Windows_8_Settings;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 5)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Windows_8_ZoomInZoomOut;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 6)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Windows_8_ShowStart;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 7)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Windows_8_ShowMostRecent_Apps;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 8)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Windows_8_ShowAllApps;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 9)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Windows_8_ShowCharms;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 10)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Windows_8_ShowDesktop;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 12)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Windows_8_ShowAppCommands;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 13)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Windows_8_QuickLinkMenu;
                }

                if (!UtilityFunctions.IsValid(mapping))
                {
                    this.InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }

            //// To load model of Windows Shortcuts function and call its propert chages
            else if (functionName.ToUpper().Equals(Application.Current.TryFindResource("Function_WINDOWS_SHORTCUTS").ToString().ToUpper()))
            {
                Synapse3.Model.WindowsShortcutsModel objWindowsShortcutsModel = new Synapse3.Model.WindowsShortcutsModel();
                if (assignment != string.Empty)
                {
                    // Shortcuts are matched on the Shourtcut property ignoring case, with no
                    // fallback, so SelectedShortcut must be non-null for the Id chain below.
                    objWindowsShortcutsModel.SelectedShortcut = objWindowsShortcutsModel.ShortcutsList.Find(a => a.Shourtcut.ToUpper() == assignment.ToUpper());
                }

                this.GetSetObjIBaseModel = objWindowsShortcutsModel;
                this.oldButtonActionBaseModel = objWindowsShortcutsModel.Copy();
                this.GetSetObjIBaseModel.PropertyChanged += this.WindowsShortcutsModel_PropertyChanged;
                Mapping mapping = new Mapping { MappingGroup = MappingGroup.WindowsShortcut };
                // The chain covers Ids 1 to 14 and 19 to 25, tested out of numeric order; for
                // example, Id 21 gives Windows_Shortcut_Scroll_Lock. Ids 0 and 15 to 18, or any
                // other value, leave WindowsShortcutAssignment as the Mapping sets it.
                if (objWindowsShortcutsModel.SelectedShortcut.Id == 1)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Keyboard_Emoticons;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 2)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Magnification_Doc;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 25)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Switch_Input_Method;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 24)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Utility_Manager;
                }

                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 23)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Ease_Of_Access_Center;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 22)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Show_Hqm;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 21)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Scroll_Lock;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 20)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Action_Center;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 19)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Narrator;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 3)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_OSK;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 4)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Auto_Fit;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 5)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Battery_Status;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 6)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Cycle_Next_App_With_Peek;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 7)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Cycle_Next_App_Without_Peek;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 8)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Cycle_Prev_App;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 9)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Project_Modes;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 10)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Show_Connect;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 11)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Sync_Center;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 12)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Task_Manager;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 13)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Run;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 14)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Windows_Shortcut_Lock;
                }

                if (!UtilityFunctions.IsValid(mapping))
                {
                    this.InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }

            //// To load model of Disable function and call its propert chages
            else if (functionName.ToUpper().Equals(Application.Current.TryFindResource("Function_DISABLE").ToString().ToUpper()))
            {
                // Disable ignores the assignment string and sets up neither a handler nor a
                // Mapping check.
                Synapse3.Model.DisableModel objDisableModel = new Synapse3.Model.DisableModel();

                this.GetSetObjIBaseModel = objDisableModel;
                this.oldButtonActionBaseModel = objDisableModel.Copy();
            }

            //// To load model of hypershift function and call its propert chages
            else if (functionName.ToUpper().Equals(Application.Current.TryFindResource("Function_IXTELIN_HYPERSHIFT").ToString().ToUpper()))
            {
                // Hypershift also ignores the assignment. Its only effect beyond the two model
                // fields is making the razerhypershift element visible.
                Synapse3.Model.HypershiftModel objHypershiftModel = new Synapse3.Model.HypershiftModel();
                this.GetSetObjIBaseModel = objHypershiftModel;
                this.oldButtonActionBaseModel = objHypershiftModel.Copy();
                this.razerhypershift.Visibility = Visibility.Visible;
            }
            else
            {
                // A function name matching no resource ends here. Both fields get separate new
                // DefaultModel instances with no Copy() taken, and the assignment string is
                // ignored.
                this.GetSetObjIBaseModel = new Synapse3.Model.DefaultModel();
                this.oldButtonActionBaseModel = new Synapse3.Model.DefaultModel();
            }
        }
    }
}
