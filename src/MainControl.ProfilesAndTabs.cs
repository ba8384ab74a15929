/*
 * Reacts to mouse-model property changes and plugin tab changes for the main control. When the
 * selected profile changes, it activates that profile through objProfileControllerClient (only for
 * UI-initiated changes), records it as current, copies the button action model, refreshes the open
 * tab and sets the other tabs' flags to true. When ButtonActionName changes, it finds the matching
 * button in the profile's groups, may first ask whether to save an edited assignment, focuses the
 * button, selects its assignment function and sends DisplayUI a pipe-joined value string. Tab
 * changes go through the same save dialog, which can put the old tab back, and then close panels
 * and popups before the new tab shows. LoadProfiles refills the profile list from the controller
 * and selects the active profile.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Ixtelin.Mouse.UI
{
    using Contract.Common;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.ProfileControl;
    using Ixtelin.Synapse3.Logging;
    using Ixtelin.Synapse3.Advanced.ViewModel;
    using Ixtelin.Synapse3.Model;

    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        /// <summary>
        /// Handles only "SelectedProfile" and "ButtonActionName". Because it is async void, each
        /// await hands control back to the dispatcher partway through, and the code that raised the
        /// event does not wait for it to finish.
        /// </summary>
        async void GetMouse_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes flagged IsFromMacro are ignored for both property names.
            if (!((MouseModel)sender).IsFromMacro)
            {
                if (e.PropertyName == "SelectedProfile")
                {
                    // While a profile is being removed, selection changes are skipped, so removal
                    // never triggers activation or a tab refresh here.
                    if (!((MouseModel)sender).IsCallFromRemoveProfile)
                    {
                        // A null selection restores the profile combo box, hides the rename text
                        // box, focuses the combo box and calls LoadProfiles. LoadProfiles sets
                        // SelectedProfile again when one of the listed profiles matches the active
                        // one.
                        if (((MouseModel)sender).SelectedProfile == null)
                        {
                            var currentApp = Application.Current;
                            // Both elements are looked up in the application's main window, not in
                            // this control's own tree.
                            var objProfileComboBox = UtilityFunctions.FindElementByName<ComboBox>(currentApp.MainWindow, "cmbProfile");
                            objProfileComboBox.Visibility = Visibility.Visible;
                            TextBox objEditProfileTextBox = UtilityFunctions.FindElementByName<TextBox>(currentApp.MainWindow, "txtEditProfile");
                            objEditProfileTextBox.Visibility = Visibility.Collapsed;
                            objProfileComboBox.Focus();
                            LoadProfiles();
                        }

                        //Check If SelectedIndex is carried out or Not
                        if (((MouseModel)sender).SelectedProfile != null && objCurrentSelectedProfile != ((MouseModel)sender).SelectedProfile.DeviceProfile)
                        {
                            // IsProfileAdded marks a selection caused by adding a profile. In that
                            // case no busy animation is shown and the flag is reset for the next
                            // change. Otherwise the customize-tab overlay is shown and the profile
                            // id is queued.
                            if (objMouseVM.IsProfileAdded == false)
                            {
                                // Invoke runs synchronously on the UI thread, so the overlay is
                                // already visible before the profile is sent to the controller.
                                this.Dispatcher.Invoke(() =>
                                {
                                    this.customizeTabBusyAnimation.Visibility = Visibility.Visible;
                                });

                                //Add profile id in OBMProcessingProfilesIds so the animation stops when synapse changes profile
                                UtilityFunctions.OBMProcessingProfilesIds.Add(((MouseModel)sender).SelectedProfile.DeviceProfile.ProfileId);
                            }
                            else
                            {
                                objMouseVM.IsProfileAdded = false;
                            }

                            Profile objProfile = new Profile();
                            objProfile.Device = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                            // From here on, objProfile is the selected model's own DeviceProfile
                            // object. That object is what Set receives and what becomes
                            // objCurrentSelectedProfile.
                            objProfile = ((MouseModel)sender).SelectedProfile.DeviceProfile;

                            // ActiveProfile is assigned before the controller call, so it follows
                            // the selection even when Set returns false.
                            ApplicationSetting._instance.ActiveProfile = ((MouseModel)sender).SelectedProfile.DeviceProfile;

                            // Short-circuit: only changes flagged IsCallFromUI call Set, and
                            // changes from elsewhere go straight to the refresh. If Set returns
                            // false, nothing below runs and objCurrentSelectedProfile keeps the
                            // old profile, so a later change to the same profile tries again.
                            if (!((MouseModel)sender).IsCallFromUI || objProfileControllerClient.Set(objProfile) == true)
                            {
                                // Storing it makes repeated notifications for the same
                                // DeviceProfile fail the inequality check above and do nothing.
                                objCurrentSelectedProfile = objProfile;

                                // Filled on the UI thread. The await guarantees it holds the
                                // selected tab's name before the switch below reads it.
                                var currentTab = string.Empty;

                                //store currently open tab to be refreshed after activating new profile
                                await this.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    // The tab's Name is used, so the case labels below must match
                                    // the names given to the TabItems.
                                    currentTab = ((TabItem)tbPluginSubMenu.SelectedItem).Name;
                                }));

                                ApplicationSetting._instance.ActiveProfile = ((MouseModel)sender).SelectedProfile.DeviceProfile;

                                //create new buttonActionBaseModel instance and let IBaseModel variable refer it
                                //this is required because changing the profile cause objMouseVM.SelectedProfile to be null, thus CustomizeScreen is going to use obsoleted IBaseModel
                                getSetObjIBaseModel = oldButtonActionBaseModel?.Copy();

                                // The open tab's flag is set false and that tab is refreshed here;
                                // the other tabs' flags are set true. Calibration has no refresh
                                // of its own and sets all three flags true. Any other tab name
                                // changes no flags.
                                switch (currentTab)
                                {
                                    // The customize refresh runs on the UI thread and is awaited,
                                    // so it finishes before the product cover is repositioned
                                    // below.
                                    case "tabCustomize":
                                        bCustomizeTab = false;
                                        bPerformanceTab = true;
                                        bLightingTab = true;
                                        await this.Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            CustomizeScreenActionOnProfileChanged();
                                        }));
                                        break;
                                    case "tabPerformance":
                                        bCustomizeTab = true;
                                        bPerformanceTab = false;
                                        bLightingTab = true;
                                        // Performance reloads the polling-rate list and the
                                        // sensitivity stages for the new profile, on the handler's
                                        // current thread.
                                        this.PollingControl.LoadPollingRateList();
                                        objMouseVM.LoadNewMouseSensitivityStage();
                                        break;
                                    case "tabCalibration":
                                        bCustomizeTab = true;
                                        bPerformanceTab = true;
                                        bLightingTab = true;
                                        break;
                                }
                                // After the refresh, every tab except Customize gets a zero margin
                                // on the bottom product cover. On Customize the position depends
                                // on whether the button list or the action panel is visible.
                                await this.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    if (currentTab != "tabCustomize")
                                    {
                                        UtilityFunctions.FindElementByName<Grid>(System.Windows.Application.Current.MainWindow, "bottomProductCover").Margin = new System.Windows.Thickness(0, 0, 0, 0);
                                    }
                                    else
                                    {
                                        //update product position if it is displaying profiles ("Select profile", "Remove Profile")
                                        UtilityFunctions.UpdateProductNamePosition(((MouseVM)this.DataContext).GetMouse.IsButtonListVisible, ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible);
                                    }
                                }));
                            }
                        }
                    }
                }

                // ButtonActionName holds the ButtonKey of the chosen button. "" and "dummy" only
                // collapse onthefly; no search is done and rectDummyButtonList stays as it is.
                if (e.PropertyName == "ButtonActionName")
                {
                    // Collapsed first, and shown again below only for a SensitivityModel whose
                    // value is the XY-separate option.
                    onthefly.Visibility = Visibility.Collapsed;
                    var objButtonActionName = ((MouseVM)this.DataContext).GetMouse.ButtonActionName;
                    if (objButtonActionName != "" && objButtonActionName != "dummy")
                    {
                        // Stored before the search, so it is recorded even if no button has this
                        // key.
                        ApplicationSetting._instance.ButtonAction = objButtonActionName;
                        // Linear scan of every group. The break at the end of a match leaves only
                        // the inner button loop, so the remaining groups are still scanned.
                        foreach (ButtonGroup objButtonGroup in ((MouseVM)this.DataContext).GetMouse.SelectedProfile.GetSetButtonGroup)
                        {
                            foreach (ButtonModel objButtonModel in objButtonGroup.ButtonList)
                            {
                                if (objButtonModel.ButtonKey == objButtonActionName)
                                {
                                    // If the previous button's assignment was edited, the save
                                    // dialog is shown. Choosing Cancel stops here, leaving focus
                                    // and the assignment panel on the previous button.
                                    bool isNeedToCancel = false;
                                    if (Synapse3.ButtonAssignmentFunctionHelper.ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(getSetObjIBaseModel, oldButtonActionBaseModel))
                                    {
                                        var remappingResult = ShowSaveRemappedWindow();
                                        isNeedToCancel = remappingResult == "Cancel";
                                    }

                                    if (isNeedToCancel)
                                        break;

                                    // Walks objMouseVM.SelectedProfile and sets IsFocused true
                                    // only on buttons whose ButtonKey equals the chosen key.
                                    // ToList copies the list, not the buttons, so the flags change
                                    // on the shared items.
                                    foreach (ButtonGroup objChangingButtonGroup in objMouseVM.SelectedProfile.GetSetButtonGroup)
                                    {
                                        objChangingButtonGroup.ButtonList.ToList().ForEach(c => c.IsFocused = c.ButtonKey == objButtonModel.ButtonKey);
                                    }
                                    objButtonModel.IsFocused = true;
                                    lastSelectedButtonModel = objButtonModel;
                                    // The function list is rebound to this button's FunctionList,
                                    // and the loop below marks which entries match its assignment.
                                    ButtonAssignmentFunctions.ItemsSource = objButtonModel.FunctionList;

                                    foreach (AssignmentFunctions objAssignmentFunction in ButtonAssignmentFunctions.Items)
                                    {
                                        // Because && binds tighter than ||, an entry is selected
                                        // when (a) the button is mapped and FunctionName equals
                                        // Assignment ignoring case, or (b) Assignment equals the
                                        // "assignmentTypeMouse" resource and FunctionName, with
                                        // spaces removed, equals "DEFAULT", or (c) the button is
                                        // unmapped, Assignment equals "Function_SENSITIVITY" and
                                        // FunctionName equals "DEFAULT". A missing resource gives
                                        // null, which never equals. If several entries match,
                                        // SelectedItem ends on the last one.
                                        if (objButtonModel.IsMapped == true && objAssignmentFunction.FunctionName.ToUpper() == objButtonModel.Assignment.ToUpper() || (objButtonModel.Assignment.Equals(Application.Current.TryFindResource("assignmentTypeMouse")?.ToString(), StringComparison.InvariantCultureIgnoreCase) && objAssignmentFunction.FunctionName.Replace(" ", "").Equals(Application.Current.TryFindResource("DEFAULT")?.ToString().Replace(" ", ""), StringComparison.InvariantCultureIgnoreCase) == true || (objButtonModel.IsMapped == false && objButtonModel.Assignment.Equals(Application.Current.TryFindResource("Function_SENSITIVITY")?.ToString(), StringComparison.InvariantCultureIgnoreCase) && objAssignmentFunction.FunctionName.Replace(" ", "").Equals(Application.Current.TryFindResource("DEFAULT")?.ToString().Replace(" ", ""), StringComparison.InvariantCultureIgnoreCase) == true)))
                                        {
                                            objAssignmentFunction.IsSelected = true;
                                            ButtonAssignmentFunctions.SelectedItem = objAssignmentFunction;

                                        }
                                        else
                                        {
                                            objAssignmentFunction.IsSelected = false;
                                        }
                                    }

                                    // First throws InvalidOperationException when OthersDictionary
                                    // has no "LeftClick" entry.
                                    var currentDeviceLeftClick = ApplicationSetting.GetApplicationSettingInstance().OthersDictionary.Where(x => x.Key == "LeftClick").First();
                                    // When this button currently holds the device's left click
                                    // (compared with spaces removed) and CanAssignLeftClick
                                    // returns false, the assignment panel is closed if open and
                                    // nothing is displayed. Focus stays on the button.
                                    if ((objButtonModel.AssignmentValue.Replace(" ", "") == currentDeviceLeftClick.Value.Replace(" ", "")) && !CanAssignLeftClick())
                                    {
                                        if (((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible == false)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible = false;
                                            // IsButtonActionVisible is changed before the call
                                            // because ShowHideButtonMapping receives the current
                                            // flag values.
                                            UtilityFunctions.ShowHideButtonMapping(this.pnlButtonAssignments, false, ((MouseVM)this.DataContext).GetMouse.IsButtonListVisible, ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible, null, 227);
                                            break;
                                        }
                                    }

                                    // The assignment panel is opened only when it is closed; an
                                    // already open panel is reused.
                                    if (((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible == false)
                                    {
                                        ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible = true;
                                        UtilityFunctions.ShowHideButtonMapping(this.pnlButtonAssignments, true, ((MouseVM)this.DataContext).GetMouse.IsButtonListVisible, ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible, null, 227);
                                    }

                                    //check if button assignment's model is not empty. Execute functionality if not not empty.
                                    if (objButtonModel.ButtonAssignmentModel != null)
                                    {
                                        // The comparison is against the localized XY-separate
                                        // text, case-sensitive. GetType() == typeof means
                                        // subclasses of SensitivityModel never match.
                                        if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(SensitivityModel) && objButtonModel.AssignmentValue == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.XYSeparately))
                                        {
                                            onthefly.Visibility = Visibility.Visible;
                                        }
                                        else
                                        {
                                            onthefly.Visibility = Visibility.Collapsed;
                                        }

                                        // Regular sensitivity is sent as
                                        // AssignmentValue|IsXYSensitivityEnabled|XValue|YValue.
                                        // For example, XY off with X and Y both 800 gives
                                        // "<regular text>|False|800|800". An XY-separate
                                        // SensitivityModel matches none of the branches below and
                                        // reaches the final else.
                                        if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(SensitivityModel) && objButtonModel.AssignmentValue.ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.Regular).ToUpper())
                                        {
                                            var sensitivityAssignmentValue = objButtonModel.AssignmentValue;
                                            sensitivityAssignmentValue = sensitivityAssignmentValue + "|" + ((SensitivityModel)objButtonModel.ButtonAssignmentModel).Stage.IsXYSensitivityEnabled.ToString();
                                            sensitivityAssignmentValue = sensitivityAssignmentValue + "|" + ((SensitivityModel)objButtonModel.ButtonAssignmentModel).Stage.XValue.ToString();
                                            sensitivityAssignmentValue = sensitivityAssignmentValue + "|" + ((SensitivityModel)objButtonModel.ButtonAssignmentModel).Stage.YValue.ToString();
                                            DisplayUI(objButtonModel.Assignment, sensitivityAssignmentValue);
                                        }
                                        else if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(MacrosConfigrationModel))
                                        {
                                            // A macro is sent as AssignmentValue|playback option
                                            // Id|playback option text|RepeatCount.
                                            var macroAssignValue = objButtonModel.AssignmentValue;
                                            macroAssignValue = macroAssignValue + "|" + ((MacrosConfigrationModel)objButtonModel.ButtonAssignmentModel).SelectedPlybackOption.Id;
                                            macroAssignValue = macroAssignValue + "|" + ((MacrosConfigrationModel)objButtonModel.ButtonAssignmentModel).SelectedPlybackOption.Option;
                                            macroAssignValue = macroAssignValue + "|" + ((MacrosConfigrationModel)objButtonModel.ButtonAssignmentModel).RepeatCount.ToString();

                                            DisplayUI(objButtonModel.Assignment, macroAssignValue);
                                        }
                                        else if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(InterdeviceModel))
                                        {
                                            // The interdevice string starts with the target
                                            // device's Product_ID|Edition_ID|option text, and the
                                            // rest depends on which option resource the text
                                            // equals. These lookups call ToString without ?., so a
                                            // missing resource throws NullReferenceException.
                                            var interdeviceAssignValue = ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedDevice.Device.Product_ID.ToString();
                                            interdeviceAssignValue = interdeviceAssignValue + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedDevice.Device.Edition_ID.ToString();
                                            interdeviceAssignValue = interdeviceAssignValue + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedOption.Option;
                                            if (((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                                            {
                                                // The sensitivity option appends AssignmentValue.
                                                // For Regular it also appends the XY flag and the X
                                                // and Y values, in the same layout as a local
                                                // sensitivity assignment.
                                                interdeviceAssignValue = interdeviceAssignValue + "|" + objButtonModel.AssignmentValue;
                                                if (objButtonModel.AssignmentValue.ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.Regular).ToUpper())
                                                {
                                                    interdeviceAssignValue = interdeviceAssignValue + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).ObjSensitivityModel.Stage.IsXYSensitivityEnabled.ToString();
                                                    interdeviceAssignValue = interdeviceAssignValue + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).ObjSensitivityModel.Stage.XValue.ToString();
                                                    interdeviceAssignValue = interdeviceAssignValue + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).ObjSensitivityModel.Stage.YValue.ToString();
                                                }
                                            }
                                            else if (((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString())
                                            {
                                                // Navigation actions append
                                                // "KEYMAPNAVIGATION"|AssignmentValue. A direct
                                                // KEYMAP switch appends "SWITCHKEYMAP"|key-mapping
                                                // profile Id, plus the light pac Guid when one is
                                                // set and not Guid.Empty. Other actions append
                                                // nothing.
                                                switch (((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedProfileAction)
                                                {
                                                    case InterDevice_ProfileNavigationAssignment.KEYMAP_NEXT:
                                                    case InterDevice_ProfileNavigationAssignment.KEYMAP_PREVIOUS:
                                                    case InterDevice_ProfileNavigationAssignment.KEYMAP_CYCLE:
                                                    case InterDevice_ProfileNavigationAssignment.KEYMAP_CYCLE_REVERSE:
                                                        interdeviceAssignValue = interdeviceAssignValue + "|" + "KEYMAPNAVIGATION" + "|" + objButtonModel.AssignmentValue;
                                                        break;
                                                    case InterDevice_ProfileNavigationAssignment.KEYMAP:
                                                        if (((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedLightPac != null && ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedLightPac.Guid != Guid.Empty)
                                                        {
                                                            interdeviceAssignValue = interdeviceAssignValue + "|" + "SWITCHKEYMAP" + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedKeyMappingProfile.Id + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedLightPac.Guid;
                                                        }
                                                        else
                                                        {
                                                            interdeviceAssignValue = interdeviceAssignValue + "|" + "SWITCHKEYMAP" + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedKeyMappingProfile.Id;
                                                        }
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                            else if (((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString())
                                            {
                                                // Same layout for profiles:
                                                // "PROFILENAVIGATION"|AssignmentValue, or
                                                // "SWITCHPROFILE"|ProfileId with an optional Guid.
                                                // For example, PROFILE with no light pac gives
                                                // "product|edition|option|SWITCHPROFILE|profileId".
                                                switch (((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedProfileAction)
                                                {
                                                    case InterDevice_ProfileNavigationAssignment.PROFILE_NEXT:
                                                    case InterDevice_ProfileNavigationAssignment.PROFILE_PREVIOUS:
                                                    case InterDevice_ProfileNavigationAssignment.PROFILE_CYCLE:
                                                    case InterDevice_ProfileNavigationAssignment.PROFILE_CYCLE_REVERSE:
                                                        interdeviceAssignValue = interdeviceAssignValue + "|" + "PROFILENAVIGATION" + "|" + objButtonModel.AssignmentValue;
                                                        break;
                                                    case InterDevice_ProfileNavigationAssignment.PROFILE:
                                                        if (((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedLightPac != null && ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedLightPac.Guid != Guid.Empty)
                                                        {
                                                            interdeviceAssignValue = interdeviceAssignValue + "|" + "SWITCHPROFILE" + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedProfile.ProfileId + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedLightPac.Guid;
                                                        }
                                                        else
                                                        {
                                                            interdeviceAssignValue = interdeviceAssignValue + "|" + "SWITCHPROFILE" + "|" + ((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedProfile.ProfileId;
                                                        }
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                            DisplayUI(objButtonModel.Assignment, interdeviceAssignValue);
                                        }
                                        else if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(SwitchProfileModel))
                                        {
                                            // For SwitchProfileModel, the helper builds the whole
                                            // value from the button model.
                                            var profileAssignValue = Ixtelin.Synapse3.SwitchProfile.SwitchProfileHelper.GetAssignmentFromSwitchProfileButtonModel(objButtonModel);
                                            DisplayUI(objButtonModel.Assignment, profileAssignValue);
                                        }
                                        else
                                        {
                                            // An unmapped button with a sensitivity assignment is
                                            // shown under the DEFAULT function, consistent with
                                            // case (c) of the selection rule above.
                                            if (objButtonModel.IsMapped == false && objButtonModel.Assignment.Equals(Application.Current.TryFindResource("Function_SENSITIVITY").ToString(), StringComparison.InvariantCultureIgnoreCase))
                                                DisplayUI(Application.Current.TryFindResource("DEFAULT").ToString(), objButtonModel.AssignmentValue);
                                            else
                                                DisplayUI(objButtonModel.Assignment, objButtonModel.AssignmentValue);
                                        }
                                    }
                                    else
                                    {
                                        // With no assignment model, the raw Assignment and
                                        // AssignmentValue are shown.
                                        DisplayUI(objButtonModel.Assignment, objButtonModel.AssignmentValue);
                                    }
                                    // Ends the scan of this group's buttons after a match,
                                    // including after the left-click early exits.
                                    break;
                                }
                            }
                        }
                        // Collapsed after the scan, whether or not a button matched or the user
                        // cancelled.
                        rectDummyButtonList.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the save-remapped dialog modally over the main window with an overlay. It returns
        /// SaveRemappedResult's string when the dialog returns true, and an empty string otherwise.
        /// Callers act only on "Cancel" and "DontSave", so an empty string lets them proceed
        /// without reverting.
        /// </summary>
        private string ShowSaveRemappedWindow()
        {
            string objSaveRemappedResult = string.Empty;
            // The overlay is optional; when FindName finds nothing, the dialog is shown without
            // it.
            Border objOverlayBorder = (Border)Application.Current.MainWindow.FindName("profilesOverlayBorder");

            //add overlay
            if (objOverlayBorder != null)
            {
                objOverlayBorder.Visibility = System.Windows.Visibility.Visible;
            }

            //Show remap window
            Synapse3.SaveRemappedButton.MainWindow objMainWindow = new Synapse3.SaveRemappedButton.MainWindow();
            // Owning the dialog keeps it above the main window.
            objMainWindow.Owner = Application.Current.MainWindow;
            // ShowDialog blocks until the dialog closes; a false or null result skips
            // SaveRemappedResult.
            if (objMainWindow.ShowDialog() == true)
            {
                objSaveRemappedResult = SaveRemappedResult(objMainWindow);
            }

            //Remove overlay
            if (objOverlayBorder != null)
            {
                objOverlayBorder.Visibility = System.Windows.Visibility.Collapsed;
            }

            return objSaveRemappedResult;
        }

        /// <summary>
        /// In basic mode the list is left untouched. Otherwise the list is cleared, refetched by
        /// the current device's handle, the active profile is selected, and the list is replaced by
        /// a sorted copy. The clear goes through objMouseVM.GetProfileList, while items are added
        /// through objMouseVM.GetMouse.GetProfileList.
        /// </summary>
        private void LoadProfiles()
        {
            if (!ApplicationSetting.GetApplicationSettingInstance().IsBasicMode)
            {
                //Fetch profile by device
                var currentDevice = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice;
                // Collection changes are made through the dispatcher because a WPF-bound
                // ObservableCollection must change on the UI thread.
                this.Dispatcher.Invoke(() =>
                {
                    objMouseVM.GetProfileList.Clear();
                });

                // The controller calls run on the calling thread, outside the dispatcher.
                objProfileList = objProfileControllerClient.GetProfilesByDeviceHandle(currentDevice.Handle);
                var objActiveProfile = objProfileControllerClient.GetActiveProfileByDeviceHandle(currentDevice.Handle);

                foreach (Profile objProfile in objProfileList)
                {
                    //Add profile name in each profile model
                    MouseProfile objMouseProfile = new MouseProfile() { DeviceProfile = objProfile, ProfileNameLocal = objProfile.Name };

                    this.Dispatcher.Invoke(() =>
                    {
                        objMouseVM.GetMouse.GetProfileList.Add(objMouseProfile);
                    });

                    // Matched by ProfileId. objCurrentSelectedProfile is set before
                    // SelectedProfile, so if that assignment raises the change handler, its
                    // reference check finds them equal and skips activation.
                    if (objProfile.ProfileId == objActiveProfile.ProfileId)
                    {
                        objCurrentSelectedProfile = objMouseProfile.DeviceProfile;
                        objMouseVM.GetMouse.SelectedProfile = objMouseProfile;

                        // Both profile dropdowns show the active name, and either may be null.
                        this.Dispatcher.Invoke(() =>
                        {
                            if (custProfile != null)
                            {
                                custProfile.SetProfile(objMouseProfile.ProfileNameLocal);
                            }
                            if (profileDropdownPerformance != null)
                            {
                                profileDropdownPerformance.SetProfile(objMouseProfile.ProfileNameLocal);
                            }
                        });
                    }
                }
                //Order by profile name
                objMouseVM.GetProfileList = new ObservableCollection<MouseProfile>(objMouseVM.GetMouse.GetProfileList.OrderBy(o => o.ProfileNameLocal));
            }
        }

        public PluginModel PluginModelObject { get; set; }

        /// <summary>
        /// Get/set IsMouseDown
        /// </summary>
        public bool IsMouseDown
        {
            // Plain wrapper over isMouseDown. PluginMenu_SelectionChanged reads it to decide
            // whether a tab change is accepted or undone.
            get
            {
                return isMouseDown;
            }

            set
            {
                isMouseDown = value;
            }
        }

        /// <summary>
        /// Get/set IsMouseUp
        /// </summary>
        public bool IsMouseUp
        {
            get
            {
                return isMouseUp;
            }

            set
            {
                isMouseUp = value;
            }
        }

        /// <summary>
        /// Write-only. IsBackForward is copied to the tab control first because setting
        /// SelectedIndex raises selection change at once, and the tab control should already hold
        /// the value then.
        /// </summary>
        public int SelectedTab
        {
            set
            {
                tbPluginSubMenu.IsBackForward = this.isBackForward;
                tbPluginSubMenu.SelectedIndex = value;
                tbPluginSubMenu.IsSelectedTabFromDropDown(value);
            }
        }

        /// <summary>
        /// Plain wrapper over isBackForward, which SelectedTab passes on to the tab control.
        /// </summary>
        public int IsBackForward
        {
            get
            {
                return isBackForward;
            }

            set
            {
                isBackForward = value;
            }
        }

        /// <summary>
        /// On selection changed of Plugin menu
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">SelectionChangedEventArgs class</param>
        private void PluginMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any exception is logged with the current device's name and then swallowed, so a
            // failed tab change leaves the UI as it was when the error occurred.
            try
            {
                // SelectionChanged bubbles up from selectors inside the tabs, such as combo boxes.
                // Only events whose source is a TabControl are handled.
                if (e.Source is TabControl)
                {
                    var remappingResult = string.Empty;
                    if (!this.selectedTabIndexInitialized)
                    {
                        // While the mouse is held down the change is not accepted (see the else
                        // branch below).
                        if (!IsMouseDown)
                        {
                            // A tab-item click or a cancelled-remap re-entry skips the save prompt
                            // and the cleanup. Both flags are reset afterwards.
                            if (!isFromTabItemClick && isCancelRemap == false)
                            {
                                // Compare returning false means the assignment was edited since
                                // oldButtonActionBaseModel was taken. The prompt appears only
                                // then, and only when both models exist.
                                if (oldButtonActionBaseModel != null && GetSetObjIBaseModel != null && !GetSetObjIBaseModel.Compare(oldButtonActionBaseModel))
                                {
                                    remappingResult = ShowSaveRemappedWindow();

                                    // Cancel reselects the removed tab. isCancelRemap is set first
                                    // because setting SelectedItem raises this handler again. That
                                    // nested call skips the prompt and cleanup, resets the flag
                                    // and updates history. Only the first removed item is used.
                                    if (remappingResult == "Cancel")
                                    {
                                        var removedItem = (System.Windows.Controls.TabItem)e.RemovedItems[0];
                                        isCancelRemap = true;
                                        this.tbPluginSubMenu.SelectedItem = removedItem;
                                        return;
                                    }
                                }
                                // Runs for a save result, "DontSave", or an empty result.
                                CommonOperationsBeforeOpeningTab(remappingResult);
                            }
                            
                            isCancelRemap = false;
                            isFromTabItemClick = false;
                            // History is updated for every accepted change, including the re-entry
                            // that restores a cancelled tab.
                            UpdatePluginHistory();
                        }
                        else
                        {
                            e.Handled = false;
                            // Undoes the change by restoring the sub-menu index of the current
                            // history entry. If no entry is current, FirstOrDefault gives null,
                            // and the resulting exception is caught and logged below.
                            tbPluginSubMenu.SelectedIndex = Ixtelin.Synapse3.Common.UserNavigationHistory.GetInstance().UserNavigation.Where(p => p.IsCurrent.Equals(true)).FirstOrDefault().SubMenuItemIndex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + ex.ToString());
            }
        }

        /// <summary>
        /// Prepares for another tab. It closes the button-list and assignment panels, hides any
        /// visible first-run popup and clears its first-load flag, closes the OBM panel, and
        /// removes hooks. On "DontSave" it also clears button focus.
        /// </summary>
        private void CommonOperationsBeforeOpeningTab(string remappingResult)
        {
            // Each flag is cleared before ShowHideButtonMapping because that method receives the
            // current flag values.
            if (((MouseVM)this.DataContext).GetMouse.IsButtonListVisible == true)
            {
                ((MouseVM)this.DataContext).GetMouse.IsButtonListVisible = false;
                UtilityFunctions.ShowHideButtonMapping(this.pnlButtonListing, false, ((MouseVM)this.DataContext).GetMouse.IsButtonListVisible, ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible, null, 227);
            }
            if (((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible == true)
            {
                ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible = false;
                UtilityFunctions.ShowHideButtonMapping(this.pnlButtonAssignments, false, ((MouseVM)this.DataContext).GetMouse.IsButtonListVisible, ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible, null, 227);
            }
            // Only a visible popup is handled, so each first-load flag is cleared and
            // UpdateSetting called only when that popup was actually showing.
            if (this.popUpIxtelinHypershift.Visibility == System.Windows.Visibility.Visible)
            {
                this.popUpIxtelinHypershift.Visibility = System.Windows.Visibility.Hidden;
                this.animationIxtelinHypershift.Visibility = System.Windows.Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsHypershiftFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }
            if (this.popUpHybridStorage.Visibility == System.Windows.Visibility.Visible)
            {
                this.popUpHybridStorage.Visibility = System.Windows.Visibility.Hidden;
                this.animationHybridStorage.Visibility = System.Windows.Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsHybridStorageFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }
            if (this.popUpFirstLoad.Visibility == System.Windows.Visibility.Visible)
            {
                this.popUpFirstLoad.Visibility = System.Windows.Visibility.Collapsed;
                this.animationOnBoard.Visibility = System.Windows.Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }

            //check if OBM is being displayed then close
            this.CloseOBMPanel();

            RemoveHooks();

            // After "DontSave", focus is cleared on every button of the view model's selected
            // profile. The null-conditional chain skips this when there is no profile or no
            // groups. Other results leave focus unchanged.
            if (remappingResult == "DontSave")
            {
                if (objMouseVM?.SelectedProfile?.GetSetButtonGroup != null)
                {
                    foreach (ButtonGroup objChangingButtonGroup in objMouseVM.SelectedProfile.GetSetButtonGroup)
                    {
                        objChangingButtonGroup.ButtonList.ToList().ForEach(c => c.IsFocused = false);
                    }
                }
            }
        }
    }
}
