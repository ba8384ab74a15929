/*
 * Handles the button-assignment editor's cancel, discard and save actions. Cancel finds the
 * focused button in the selected profile's groups and marks its stored assignment as selected in
 * the function list. It then builds a pipe-delimited string from the button's assignment model and
 * passes it to DisplayUI, which redraws the editor from the stored values. The dirty-changes
 * popup's Don't Save restores GetSetObjIBaseModel from oldButtonActionBaseModel, and both save
 * paths await SaveNewAssignments.
 */
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.SwitchProfile;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

namespace Ixtelin.Mouse.UI
{
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro, IComponentConnector, IStyleConnector
    {
        private void btnButtonAssignmentCancel_Click(object sender, RoutedEventArgs e)
        {
            RemoveHooks();
            ButtonModel buttonModel = null;
            // The search stops at the first group that holds a focused button. If no button is
            // focused, the handler returns before touching any UI and skips
            // DisableCancelSaveButton.
            foreach (ButtonGroup buttonGroup in objMouseVM.SelectedProfile.GetSetButtonGroup)
            {
                buttonModel = buttonGroup.ButtonList.Where(obj => obj.IsFocused).FirstOrDefault();
                if (buttonModel != null)
                    break;
            }
            if (buttonModel == null)
                return;
            // Missing turbo models are replaced with new instances, so the focused button leaves
            // this handler with non-null keyboard and mouse turbo models.
            if (buttonModel.TurboModeKeyboard == null)
                buttonModel.TurboModeKeyboard = new TurboModeModel();
            if (buttonModel.TurboModeMouse == null)
                buttonModel.TurboModeMouse = new TurboModeModel();
            // Binding ItemsSource to the button's own FunctionList means the loop below walks
            // those same entries. Its IsSelected changes therefore land on the model objects.
            ButtonAssignmentFunctions.ItemsSource = buttonModel.FunctionList;
            foreach (AssignmentFunctions assignmentFunctions in ButtonAssignmentFunctions.Items)
            {
                // Names are compared without regard to case. Because && binds tighter than ||, a
                // mouse-type assignment also matches the entry whose name equals the DEFAULT
                // resource, ignoring spaces. If several entries match, SelectedItem ends on the
                // last one.
                if (assignmentFunctions.FunctionName.ToUpper() == buttonModel.Assignment.ToUpper() || buttonModel.Assignment.ToUpper() == Application.Current.TryFindResource("assignmentTypeMouse").ToString().ToUpper() && assignmentFunctions.FunctionName.Replace(" ", "").ToUpper() == Application.Current.TryFindResource("DEFAULT").ToString().Replace(" ", "").ToUpper())
                {
                    assignmentFunctions.IsSelected = true;
                    ButtonAssignmentFunctions.SelectedItem = assignmentFunctions;
                }
                else
                    assignmentFunctions.IsSelected = false;
            }
            // This second pass overwrites the IsSelected flags from the first loop. The target is
            // the uppercased Function_DEFAULT resource when Assignment equals the uppercased
            // mouse-type resource, or when it is the localized Default type and the button is
            // unmapped. Otherwise the target is Assignment itself. Unlike the loop above, this
            // comparison is case-sensitive.
            string functionNameToSelect = buttonModel.Assignment == Application.Current.TryFindResource("assignmentTypeMouse").ToString().ToUpper() || buttonModel.Assignment == UtilityFunctions.GetLocalizedValue(AssignmentType.Default) && !buttonModel.IsMapped ? Application.Current.TryFindResource("Function_DEFAULT").ToString().ToUpper() : buttonModel.Assignment;
            foreach (AssignmentFunctions assignmentFunctions in buttonModel.FunctionList)
            {
                if (assignmentFunctions.FunctionName == functionNameToSelect)
                    assignmentFunctions.IsSelected = true;
                else
                    assignmentFunctions.IsSelected = false;
            }
            // A button with no assignment model falls through to the final else, which shows
            // Assignment and AssignmentValue unchanged.
            if (buttonModel.ButtonAssignmentModel != null)
            {
                // The onthefly element is visible only when the model is exactly a
                // SensitivityModel and AssignmentValue equals the localized Toggle text. Every
                // other case collapses it.
                onthefly.Visibility = !(buttonModel.ButtonAssignmentModel.GetType() == typeof(SensitivityModel)) || !(buttonModel.AssignmentValue == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.Toggle)) ? Visibility.Collapsed : Visibility.Visible;
                // A default-type sensitivity assignment also carries its stage. For example, XY
                // enabled with X 800 and Y 1200 yields "<AssignmentValue>|True|800|1200".
                if (buttonModel.ButtonAssignmentModel.GetType() == typeof(SensitivityModel) && buttonModel.AssignmentValue.ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.Default).ToUpper())
                {
                    string DisplayText = buttonModel.AssignmentValue + "|" + ((SensitivityModel)buttonModel.ButtonAssignmentModel).Stage.IsXYSensitivityEnabled.ToString() + "|" + ((SensitivityModel)buttonModel.ButtonAssignmentModel).Stage.XValue.ToString() + "|" + ((SensitivityModel)buttonModel.ButtonAssignmentModel).Stage.YValue.ToString();
                    DisplayUI(buttonModel.Assignment, DisplayText);
                }
                else if (buttonModel.ButtonAssignmentModel.GetType() == typeof(MacrosConfigrationModel))
                {
                    // Macro fields are joined in a fixed order: AssignmentValue, then playback
                    // option id, then playback option, then repeat count.
                    string DisplayText = buttonModel.AssignmentValue + "|" + ((MacrosConfigrationModel)buttonModel.ButtonAssignmentModel).SelectedPlybackOption.Id + "|" + ((MacrosConfigrationModel)buttonModel.ButtonAssignmentModel).SelectedPlybackOption.Option + "|" + ((MacrosConfigrationModel)buttonModel.ButtonAssignmentModel).RepeatCount.ToString();
                    DisplayUI(buttonModel.Assignment, DisplayText);
                }
                else if (buttonModel.ButtonAssignmentModel.GetType() == typeof(InterdeviceModel))
                {
                    // The base string is product id, edition id and option. The branches below
                    // append fields that depend on which interdevice option is selected.
                    string DisplayText = ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedDevice.Device.Product_ID.ToString() + "|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedDevice.Device.Edition_ID.ToString() + "|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedOption.Option;
                    if (((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                    {
                        DisplayText = DisplayText + "|" + buttonModel.AssignmentValue;
                        // Only a default-type sensitivity value adds the XY flag and the X and Y
                        // values. Other values stop after AssignmentValue.
                        if (buttonModel.AssignmentValue.ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.Default).ToUpper())
                        {
                            DisplayText = DisplayText + "|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).ObjSensitivityModel.Stage.IsXYSensitivityEnabled.ToString() + "|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).ObjSensitivityModel.Stage.XValue.ToString() + "|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).ObjSensitivityModel.Stage.YValue.ToString();
                        }
                    }
                    else if (((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString())
                    {
                        // The four navigation actions append a KEYMAPNAVIGATION marker and
                        // AssignmentValue. SWITCHKEYMAP appends the keymap id, plus the light pac
                        // Guid only when a light pac is set and its Guid is not empty. Any other
                        // action leaves the base string as it is.
                        switch (((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedProfileAction)
                        {
                            case InterDevice_ProfileNavigationAssignment.NEXTKEYMAP:
                            case InterDevice_ProfileNavigationAssignment.PREVIOUSKEYMAP:
                            case InterDevice_ProfileNavigationAssignment.FIRSTKEYMAP:
                            case InterDevice_ProfileNavigationAssignment.LASTKEYMAP:
                                DisplayText = DisplayText + "|KEYMAPNAVIGATION|" + buttonModel.AssignmentValue;
                                break;
                            case InterDevice_ProfileNavigationAssignment.SWITCHKEYMAP:
                                DisplayText = ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedLightPac == null || !(((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedLightPac.Guid != Guid.Empty) ? DisplayText + "|SWITCHKEYMAP|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedKeyMappingProfile.Id : DisplayText + "|SWITCHKEYMAP|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedKeyMappingProfile.Id + "|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedLightPac.Guid;
                                break;
                        }
                    }
                    else if (((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString())
                    {
                        // This branch has the same shape as the keymap switch, but uses
                        // PROFILENAVIGATION or SWITCHPROFILE and the selected profile's ProfileId.
                        switch (((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedProfileAction)
                        {
                            case InterDevice_ProfileNavigationAssignment.NEXT:
                            case InterDevice_ProfileNavigationAssignment.PREVIOUS:
                            case InterDevice_ProfileNavigationAssignment.FIRST:
                            case InterDevice_ProfileNavigationAssignment.LAST:
                                DisplayText = DisplayText + "|PROFILENAVIGATION|" + buttonModel.AssignmentValue;
                                break;
                            case InterDevice_ProfileNavigationAssignment.SWITCHPROFILE:
                                DisplayText = ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedLightPac == null || !(((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedLightPac.Guid != Guid.Empty) ? DisplayText + "|SWITCHPROFILE|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedProfile.ProfileId : DisplayText + "|SWITCHPROFILE|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedProfile.ProfileId + "|" + ((InterdeviceModel)buttonModel.ButtonAssignmentModel).SelectedLightPac.Guid;
                                break;
                        }
                    }
                    // This call is reached for every interdevice option, including ones that
                    // matched no branch and so send only the base string.
                    DisplayUI(buttonModel.Assignment, DisplayText);
                }
                else if (buttonModel.ButtonAssignmentModel.GetType() == typeof(SwitchProfileModel))
                {
                    // The display string for a switch-profile model is built entirely by
                    // SwitchProfileHelper from the button model.
                    DisplayUI(buttonModel.Assignment, SwitchProfileHelper.GetAssignmentFromSwitchProfileButtonModel(buttonModel));
                }
                else if (buttonModel.Assignment == UtilityFunctions.GetLocalizedValue(AssignmentType.Default) && !buttonModel.IsMapped)
                    DisplayUI(Application.Current.TryFindResource("assignmentTypeMouse").ToString().ToUpper(), buttonModel.AssignmentValue);
                else
                    DisplayUI(buttonModel.Assignment, buttonModel.AssignmentValue);
            }
            else
                DisplayUI(buttonModel.Assignment, buttonModel.AssignmentValue);
            // This runs only when a focused button was found.
            DisableCancelSaveButton();
        }

        private void btnPopupReturn_Click(object sender, RoutedEventArgs e)
        {
            // Return only closes the popup, so the pending edits stay in the editor.
            popButtonAssignmentDirtyChanges.IsOpen = false;
        }

        private void btnPopupDontSave_Click(object sender, RoutedEventArgs e)
        {
            popButtonAssignmentDirtyChanges.IsOpen = false;
            // The edited model is replaced with the value ObjectExtensions.Copy returns for the
            // snapshot in oldButtonActionBaseModel.
            GetSetObjIBaseModel = ObjectExtensions.Copy<IBaseModel>(oldButtonActionBaseModel);
            // A key recorded in the keyboard editor is dropped with the changes.
            ClearRecordedKey();
            DisableCancelSaveButton();
        }

        private async void btnPopupSave_Click(object sender, RoutedEventArgs e)
        {
            // The popup's Save and the main Save button share SaveNewAssignments. Because these
            // handlers are async void, an exception after the await is raised on the dispatcher
            // rather than returned to a caller.
            await SaveNewAssignments();
        }

        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            await SaveNewAssignments();
        }
    }
}
