/*
 * Handles a pick in the button-assignment function list. It walks the selected profile's button
 * groups for the first group holding a focused button and stores that button in
 * lastSelectedButtonModel. It then passes a function name and a parameter string to DisplayUI; for
 * several model types the string is pipe-separated and built from the button's stored assignment
 * model. Finally it updates the IsSelected flag on every entry in the sending ListBox. DataContext
 * must be a MouseVM whose mouse has a SelectedProfile.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
using Ixtelin.Synapse3.Logging;
using System.ComponentModel;
using Ixtelin.Synapse3.CalibrationControlVM;
using System.Windows.Input;
using Ixtelin.Synapse3.SwitchProfile;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.SensitivityPollingControl;
using Ixtelin.Synapse3.TurboMode;

namespace Ixtelin.Mouse.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        /// <summary>
        /// Only the first added item is used; an event that only removes items (AddedItems empty)
        /// does nothing, so the IsSelected flags stay as they were.
        /// </summary>
        private void ButtonAssignmentSubList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                AssignmentFunctions selectedFunction = e.AddedItems[0] as AssignmentFunctions;
                // The on-the-fly element is hidden on every pick and made visible again only for a
                // press-and-hold sensitivity assignment further down.
                onthefly.Visibility = Visibility.Hidden;
                // The localized DEFAULT resource is upper-cased, but FunctionName is compared as
                // is, so the entry's name must already be upper-case for this branch to run.
                if (selectedFunction.FunctionName == Application.Current.TryFindResource("Function_DEFAULT").ToString().ToUpper())
                {
                    // The loop stops at the first group whose ButtonList contains a focused
                    // button; if no button is focused anywhere, DisplayUI is never called, but the
                    // list flags below are still updated.
                    foreach (ButtonGroup objButtonGroup in (this.DataContext as MouseVM).GetMouse.SelectedProfile.GetSetButtonGroup)
                    {
                        var _item = objButtonGroup.ButtonList.Where(P => P.IsFocused);
                        if (_item.Count() > 0)
                        {
                            lastSelectedButtonModel = _item.FirstOrDefault();
                            // The default branch shows the button's DefaultValue, not its current
                            // assignment, so the editor opens on the factory setting.
                            this.DisplayUI(selectedFunction.FunctionName, _item.FirstOrDefault().DefaultValue);
                            break;
                        }
                    }
                }
                else
                {
                    foreach (ButtonGroup objButtonGroup in (this.DataContext as MouseVM).GetMouse.SelectedProfile.GetSetButtonGroup)
                    {
                        var _item = objButtonGroup.ButtonList.Where(P => P.IsFocused);
                        if (_item.Count() > 0)
                        {
                            lastSelectedButtonModel = _item.FirstOrDefault();
                            // The comparison ignores case. When the picked function differs from
                            // what the button already holds, the else branch below passes an empty
                            // parameter so DisplayUI starts with no stored value.
                            if (selectedFunction.FunctionName.ToLower() == _item.FirstOrDefault().Assignment.ToLower())
                            {
                                // With no assignment model there is nothing extra to encode, so
                                // only AssignmentValue is passed (else branch below).
                                if (_item.FirstOrDefault().ButtonAssignmentModel != null)
                                {
                                    // This check matches AssignmentValue exactly, with case, and
                                    // has no break. After showing the element, control falls
                                    // through the checks below and, unless a later one matches,
                                    // ends at the generic DisplayUI call that passes
                                    // AssignmentValue.
                                    if (_item.FirstOrDefault().ButtonAssignmentModel.GetType() == typeof(SensitivityModel) && _item.FirstOrDefault().AssignmentValue == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.PRESS_AND_HOLD))
                                    {
                                        onthefly.Visibility = Visibility.Visible;
                                    }

                                    // Unlike the check above, this one ignores case. With XY
                                    // sensitivity on, X 800 and Y 1600, the parameter becomes
                                    // "<AssignmentValue>|True|800|1600", since bool.ToString gives
                                    // "True".
                                    if (_item.FirstOrDefault().ButtonAssignmentModel.GetType() == typeof(SensitivityModel) && _item.FirstOrDefault().AssignmentValue.ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.TEMPORARY).ToUpper())
                                    {
                                        string sensitivityAssignmentValue = _item.FirstOrDefault().AssignmentValue;
                                        sensitivityAssignmentValue += "|" + (_item.FirstOrDefault().ButtonAssignmentModel as SensitivityModel).Stage.IsXYSensitivityEnabled.ToString();
                                        sensitivityAssignmentValue += "|" + (_item.FirstOrDefault().ButtonAssignmentModel as SensitivityModel).Stage.XValue.ToString();
                                        sensitivityAssignmentValue += "|" + (_item.FirstOrDefault().ButtonAssignmentModel as SensitivityModel).Stage.YValue.ToString();
                                        this.DisplayUI(selectedFunction.FunctionName, sensitivityAssignmentValue);
                                        break;
                                    }

                                    if (_item.FirstOrDefault().ButtonAssignmentModel.GetType() == typeof(MacrosConfigrationModel))
                                    {
                                        string param = _item.FirstOrDefault().AssignmentValue;
                                        param += "|" + (_item.FirstOrDefault().ButtonAssignmentModel as MacrosConfigrationModel).SelectedPlybackOption.Id;
                                        param += "|" + (_item.FirstOrDefault().ButtonAssignmentModel as MacrosConfigrationModel).SelectedPlybackOption.Option;
                                        param += "|" + (_item.FirstOrDefault().ButtonAssignmentModel as MacrosConfigrationModel).RepeatCount.ToString();
                                        // Passes the button's stored Assignment rather than
                                        // selectedFunction.FunctionName. They only match ignoring
                                        // case, so the stored casing is what DisplayUI receives.
                                        // Param is "<AssignmentValue>|<playback Id>|<playback
                                        // Option>|<RepeatCount>".
                                        this.DisplayUI(_item.FirstOrDefault().Assignment, param);
                                        break;
                                    }

                                    // The inter-device parameter always starts with
                                    // "<Product_ID>|<Edition_ID>|<option text>", for example
                                    // "12|3|<option>". The remaining fields depend on which option
                                    // is selected.
                                    if (_item.FirstOrDefault().ButtonAssignmentModel.GetType() == typeof(InterdeviceModel))
                                    {
                                        string interDeviceParam = (_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedDevice.Device.Product_ID.ToString();
                                        interDeviceParam += "|" + (_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedDevice.Device.Edition_ID.ToString();
                                        interDeviceParam += "|" + (_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedOption.Option;
                                        // Options are told apart by comparing against localized
                                        // resource strings, so the stored Option text must equal
                                        // the current resource value for any branch to add fields.
                                        if ((_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                                        {
                                            // Sensitivity appends the assignment value; for a
                                            // temporary assignment the XY flag and the X and Y
                                            // values follow in the same order as for a plain
                                            // sensitivity button.
                                            interDeviceParam += "|" + _item.FirstOrDefault().AssignmentValue;
                                            if (_item.FirstOrDefault().AssignmentValue.ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.TEMPORARY).ToUpper())
                                            {
                                                interDeviceParam += "|" + (_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).ObjSensitivityModel.Stage.IsXYSensitivityEnabled.ToString();
                                                interDeviceParam += "|" + (_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).ObjSensitivityModel.Stage.XValue.ToString();
                                                interDeviceParam += "|" + (_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).ObjSensitivityModel.Stage.YValue.ToString();
                                            }
                                        }
                                        else if ((_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString())
                                        {
                                            // Relative keymap moves add a "KEYMAPNAVIGATION" tag
                                            // and the assignment value. An absolute keymap adds
                                            // "SWITCHKEYMAP" and the target profile id. Any other
                                            // action value appends nothing after the option text.
                                            var profileAction = (_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedProfileAction;
                                            switch (profileAction)
                                            {
                                                case InterDevice_ProfileNavigationAssignment.KEYMAP_RELATIVE_NEXT:
                                                case InterDevice_ProfileNavigationAssignment.KEYMAP_RELATIVE_NEXT_CYCLIC:
                                                case InterDevice_ProfileNavigationAssignment.KEYMAP_RELATIVE_PREVIOUS:
                                                case InterDevice_ProfileNavigationAssignment.KEYMAP_RELATIVE_PREVIOUS_CYCLIC:
                                                    interDeviceParam += "|KEYMAPNAVIGATION|" + _item.FirstOrDefault().AssignmentValue;
                                                    break;
                                                case InterDevice_ProfileNavigationAssignment.KEYMAP_ABSOLUTE:

                                                    // The lighting Guid is appended only when
                                                    // SelectedLightPac is set and its Guid is not empty,
                                                    // giving "...|SWITCHKEYMAP|<Id>|<Guid>"; otherwise
                                                    // the string ends at the id.
                                                    if ((_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedLightPac != null && (_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedLightPac.Guid != Guid.Empty)
                                                    {
                                                        interDeviceParam += "|SWITCHKEYMAP|" + (_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedKeyMappingProfile.Id + "|" + (_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedLightPac.Guid;
                                                    }
                                                    else
                                                    {
                                                        interDeviceParam += "|SWITCHKEYMAP|" + (_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedKeyMappingProfile.Id;
                                                    }
                                                    
                                                    break;
                                            }

                                        }
                                        else if ((_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString())
                                        {
                                            // This mirrors the keymap switch but with profile
                                            // actions and tags "PROFILENAVIGATION" and
                                            // "SWITCHPROFILE", taking ProfileId from
                                            // SelectedProfile.
                                            var profileAction = (_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedProfileAction;
                                            switch (profileAction)
                                            {
                                                case InterDevice_ProfileNavigationAssignment.PROFILE_RELATIVE_NEXT:
                                                case InterDevice_ProfileNavigationAssignment.PROFILE_RELATIVE_NEXT_CYCLIC:
                                                case InterDevice_ProfileNavigationAssignment.PROFILE_RELATIVE_PREVIOUS:
                                                case InterDevice_ProfileNavigationAssignment.PROFILE_RELATIVE_PREVIOUS_CYCLIC:
                                                    interDeviceParam += "|PROFILENAVIGATION|" + _item.FirstOrDefault().AssignmentValue;
                                                    break;
                                                case InterDevice_ProfileNavigationAssignment.PROFIL_ABSOLUTE:

                                                    // Same rule as for keymaps: the Guid is added as a
                                                    // last field only when a non-empty lighting
                                                    // selection exists.
                                                    if ((_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedLightPac != null && (_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedLightPac.Guid != Guid.Empty)
                                                    {
                                                        interDeviceParam += "|SWITCHPROFILE|" + (_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedProfile.ProfileId + "|" + (_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedLightPac.Guid;
                                                    }
                                                    else
                                                    {
                                                        interDeviceParam += "|SWITCHPROFILE|" + (_item.FirstOrDefault().ButtonAssignmentModel as InterdeviceModel).SelectedProfile.ProfileId;
                                                    }
                                                    
                                                    break;
                                            }
                                        }
                                        
                                        // As with macros, the button's stored Assignment is
                                        // passed, not the list entry's FunctionName.
                                        this.DisplayUI(_item.FirstOrDefault().Assignment, interDeviceParam);
                                        break;
                                    }

                                    // The switch-profile parameter is produced by
                                    // SwitchProfileHelper from the whole button model rather than
                                    // being built here.
                                    if (_item.FirstOrDefault().ButtonAssignmentModel.GetType() == typeof(SwitchProfileModel))
                                    {
                                        this.DisplayUI(_item.FirstOrDefault().Assignment, SwitchProfileHelper.GetAssignmentFromSwitchProfileButtonModel(_item.FirstOrDefault()));
                                        break;
                                    }
                                    // Any other model type, and a press-and-hold sensitivity that
                                    // fell through from above, is shown with the picked function
                                    // name and the raw AssignmentValue.
                                    this.DisplayUI(selectedFunction.FunctionName, _item.FirstOrDefault().AssignmentValue);
                                    break;
                                }
                                else
                                {
                                    this.DisplayUI(selectedFunction.FunctionName, _item.FirstOrDefault().AssignmentValue);
                                    break;
                                }


                            }
                            else
                            {
                                // The focused button holds a different function, so its stored
                                // value would not fit the new editor and an empty parameter is
                                // sent instead.
                                this.DisplayUI(selectedFunction.FunctionName, string.Empty);
                                break;
                            }
                        }
                    }
                }
                // Flags are synced by FunctionName, so every entry sharing the picked name becomes
                // selected and all others are cleared. The foreach casts each item to
                // AssignmentFunctions, so any other item type throws here.
                foreach (AssignmentFunctions cItem in (sender as ListBox).Items)
                {
                    if (cItem.FunctionName == selectedFunction.FunctionName)
                    {
                        cItem.IsSelected = true;
                    }
                    else
                    {
                        cItem.IsSelected = false;
                    }
                }
            }
        }

    }
}
