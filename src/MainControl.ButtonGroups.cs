/*
 * Builds and maintains the mouse button-assignment screen inside MainControl. Button groups come
 * from a JSON list that is read once into btnGroupListJson and rebuilt from it on each refresh,
 * then localized, mirrored for left-handed use and trimmed for Hypershift. Reloading a profile
 * refetches its mappings and collapses the customize panels. Other handlers filter which groups
 * are visible, decide whether left click may be reassigned, and route the save-remap popup result.
 * They also slide the on-board memory panel in and out under a shared isAnimationOnGoing flag, and
 * build the macro settings model from a pipe-separated assignment string.
 */
namespace Ixtelin.Mouse.UI
{
    using Contract.Common;
    using Contract.MacroLib;
    using Contract.MappingsLib;
    using Newtonsoft.Json;
    using PluginEngine.Enums;
    using Ixtelin.Synapse3.Advanced.ViewModel;
    using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.DynamicTabMenuControl;
    using Ixtelin.Synapse3.Mouse;
    using Ixtelin.Synapse3.Model;
    using Ixtelin.Synapse3.TurboMode;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using System.Xaml;

    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        /// <summary>
        /// Loads Button Listing Json File
        /// </summary>
        private void LoadButtonGroups()
        {
            // Reads ButtonAssignmentList.txt from the folder that holds the executing assembly. If
            // the file is missing, the StreamReader constructor throws FileNotFoundException; the
            // using block closes the reader once the whole text is read.
            using (System.IO.StreamReader reader = new StreamReader(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/ButtonAssignmentList.txt"))
            {
                // The JSON is kept as raw text rather than parsed here, so RefreshButtonGroup can
                // deserialize a fresh set of ButtonGroup objects from it on every call.
                btnGroupListJson = reader.ReadToEnd();
            }
        }

        /// <summary>
        /// This function is used to remove Mouse Profile profile.
        /// </summary>
        /// <param name="isKeyBindToBeReset"></param>
        private void ResetProfile(bool isKeyBindToBeReset)
        {
            // The flag is not read; every call reloads the selected profile in the same way.
            ReloadProfile();
        }

        /// <summary>
        /// Reset profile
        /// </summary>
        private void ReloadProfile()
        {
            ((MouseVM)this.DataContext).GetMouse.IsCallFromUI = false;
            ((MouseVM)this.DataContext).GetMouse.IsCallFromRemoveProfile = true;
            // The current profile and a clone of its device profile are taken before
            // SelectedProfile is cleared, because the null assignment below drops the view model's
            // reference to them.
            MouseProfile tempCurrentProfile = ((MouseVM)this.DataContext).GetMouse.SelectedProfile;
            // The clone becomes the profile's DeviceProfile on the way back, so the restored
            // profile carries a new Profile object rather than the one that was bound before the
            // reset.
            Profile tempMouseProfile = tempCurrentProfile.DeviceProfile.Clone();
            ((MouseVM)this.DataContext).GetMouse.SelectedProfile = null; // Assigning null in order to force bindings to update
            ((MouseVM)this.DataContext).GetMouse.IsCallFromRemoveProfile = false;
            ((MouseVM)this.DataContext).GetMouse.SelectedProfile = tempCurrentProfile;
            ((MouseVM)this.DataContext).GetMouse.SelectedProfile.DeviceProfile = tempMouseProfile;
            ((MouseVM)this.DataContext).GetMouse.SelectedProfile.DeviceProfile.Name = tempCurrentProfile.ProfileNameLocal;
            ((MouseVM)this.DataContext).GetMouse.IsCallFromUI = true;
            // Runs only after IsCallFromUI is true again; it refetches mappings and collapses the
            // customize panels for the restored profile.
            CustomizeScreenActionOnProfileChanged();
        }

        /// <summary>
        /// Refresh Button Group List
        /// </summary>
        private void RefreshButtonGroup(bool isHyperShift)
        {
            // When LoadButtonGroups has not filled btnGroupListJson, the groups already on the
            // profile are kept and only the steps below are reapplied to them.
            if (btnGroupListJson != null)
            {
                // Each call replaces the collection with new ButtonModel objects, so nothing set
                // on the earlier objects carries over, including assignments, default values and a
                // previous left-handed swap.
                objMouseVM.SelectedProfile.GetSetButtonGroup = JsonConvert.DeserializeObject<ObservableCollection<ButtonGroup>>(btnGroupListJson);
            }
            // Module-based hiding runs on the freshly built list, before the defaults and swaps
            // below.
            ButtonAssignmentFunctionHelper.HideFunctionBasedOnModulesInstalled(objMouseVM.SelectedProfile.GetSetButtonGroup);

            //Place in the right hand section
            foreach (ButtonModel btn in objMouseVM.SelectedProfile.GetSetButtonGroup[0].ButtonList)
            {
                // Only group 0 gets localized default values, matched by comparing ButtonKey with
                // an enum member's name. Keys that match none of these branches keep the
                // DefaultValue read from the JSON.
                if (btn.ButtonKey == MouseAssignmentType.LeftClick.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.LeftClick);
                }
                else if (btn.ButtonKey == MouseAssignmentType.RightClick.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.RightClick);
                }
                else if (btn.ButtonKey == MouseAssignmentType.ScrollClick.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollClick);
                }
                else if (btn.ButtonKey == MouseAssignmentType.MouseButton4.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.MouseButton4);
                }
                else if (btn.ButtonKey == SensitivityAssignmentType.Unlock.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.Lock);
                }
                else if (btn.ButtonKey == MouseAssignmentType.MouseButton5.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.MouseButton5);
                }
                else if (btn.ButtonKey == MouseAssignmentType.ScrollDown.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollDown);
                }
                else if (btn.ButtonKey == MouseAssignmentType.ScrollLeft.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollDown);
                }
                else if (btn.ButtonKey == MouseAssignmentType.ScrollUp.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollUp);
                }
                else if (btn.ButtonKey == MouseAssignmentType.ScrollRight.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollUp);
                }
                else if (btn.ButtonKey == SensitivityAssignmentType.DpiDown.ToString())
                {
                    btn.DefaultValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.DpiDown);
                }
            }

            //Place in the left hand section
            if (objMouseVM.GetMouse.IsRightHanded == false)
            {
                // In left-handed mode every group swaps the values of three pairs of buttons.
                // First throws InvalidOperationException if a group lacks any of the six keys, so
                // each group in the JSON must hold all of them.
                foreach (ButtonGroup btnGroup in objMouseVM.SelectedProfile.GetSetButtonGroup)
                {
                    // Swap left and right
                    ButtonModel btn;
                    btn = btnGroup.ButtonList.Where(x => x.ButtonKey == "LeftClick").First();
                    ButtonModel btn1;
                    btn1 = btnGroup.ButtonList.Where(x => x.ButtonKey == "RightClick").First();
                    // Only AssignmentValue and DefaultValue move; each ButtonKey stays where it
                    // is, so the left button now shows what the right one held.
                    this.swap(btn, btn1);

                    // Swap side buttons
                    ButtonModel btn2;
                    // Pairs MouseButton5 with Button5, and below, MouseButton4 with Button4. Here
                    // the keys are matched as literal strings rather than through the enums used
                    // in the loop above.
                    btn2 = btnGroup.ButtonList.Where(x => x.ButtonKey == "MouseButton5").First();
                    ButtonModel btn3;
                    btn3 = btnGroup.ButtonList.Where(x => x.ButtonKey == "Button5").First();
                    this.swap(btn2, btn3);

                    ButtonModel btn4;
                    btn4 = btnGroup.ButtonList.Where(x => x.ButtonKey == "MouseButton4").First();
                    ButtonModel btn5;
                    btn5 = btnGroup.ButtonList.Where(x => x.ButtonKey == "Button4").First();
                    this.swap(btn4, btn5);
                }
            }

            // In case of hyper shift, hide the functions not available
            if (isHyperShift == true)
            {
                // Runs last, so Hypershift hiding applies to the list after module hiding and the
                // left-handed swap.
                ButtonGroup.HideFunction(objMouseVM.SelectedProfile.GetSetButtonGroup);
            }
        }

        /// <summary>
        /// Swaps assignment and defaultvlaue for a button
        /// </summary>
        /// <param name="firstBtn"></param>
        /// <param name="secBtn"></param>
        private void swap(ButtonModel firstBtn, ButtonModel secBtn)
        {
            // Both fields of the first button are saved before they are overwritten. For example,
            // if A holds ("X","x") and B holds ("Y","y"), A ends with ("Y","y") and B with
            // ("X","x"). Calling it twice on the same pair restores the original values.
            string tempValue = firstBtn.AssignmentValue;
            string defaultValue = firstBtn.DefaultValue;

            firstBtn.AssignmentValue = secBtn.AssignmentValue;
            firstBtn.DefaultValue = secBtn.DefaultValue;

            secBtn.AssignmentValue = tempValue;
            secBtn.DefaultValue = defaultValue;
        }

        /// <summary>
        /// Function to hide/Show mapped assignments based on filtering
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbButtonsFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Customized shows a group only if at least one of its buttons is mapped. A group of
            // three unmapped buttons is hidden, while a group with a single mapped button stays
            // visible.
            if (cmbItem_Customized.IsSelected)
            {
                foreach (ButtonGroup btnGroup in objMouseVM.GetMouse.SelectedProfile.GetSetButtonGroup)
                {
                    if (btnGroup.ButtonList.Count(c => c.IsMapped) == 0)
                    {
                        btnGroup.IsGroupVisible = false;
                    }
                    else
                    {
                        btnGroup.IsGroupVisible = true;
                    }
                }
            }
            else if (cmbItem_AllButtons.IsSelected && objMouseVM != null)
            {
                // All Buttons makes every group visible again. If neither item is selected,
                // visibility is left as it is.
                foreach (ButtonGroup btnGroup in objMouseVM.GetMouse.SelectedProfile.GetSetButtonGroup)
                {
                    btnGroup.IsGroupVisible = true;
                }
            }
        }

        /// <summary>
        /// Customize Screen Refresh on Profile Change
        /// </summary>
        private void CustomizeScreenActionOnProfileChanged()
        {
            // Mappings are refetched for the device that ApplicationSetting marks as current and
            // stored in objKeyMappingList before LoadKeysStatus runs.
            objKeyMappingList = objMappingClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
            // LoadKeysStatus receives the profile's dual-mode flag as its argument.
            if (objMouseVM.GetMouse.SelectedProfile.IsDualMode)
            {
                this.LoadKeysStatus(true);
            }
            else
            {
                this.LoadKeysStatus(false);
            }

            // Hide Mapped Icons
            foreach (ButtonGroup btnGroup in objMouseVM.SelectedProfile.GetSetButtonGroup)
            {
                // ToList copies each ButtonList so that List.ForEach can clear IsFocused on every
                // button.
                btnGroup.ButtonList.ToList().ForEach(c => c.IsFocused = false);
            }

            // The top view rebinds its assignments only when it is the control currently shown in
            // PluginViewContent.
            if (PluginViewContent.Content.GetType() == typeof(MouseTopViewControl))
            {
                objMouseTopViewControl.AssignmentBinding();
            }

            //If Button list is not collapsed, hide it
            if (((MouseVM)this.DataContext).GetMouse.IsButtonListVisible)
            {
                ((MouseVM)this.DataContext).GetMouse.IsButtonListVisible = false;
                // Each visibility flag is cleared before ShowHideButtonMapping is called, so the
                // call receives the already updated list and action states along with the panel to
                // hide.
                UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, false, ((MouseVM)this.DataContext).GetMouse.IsButtonListVisible, ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible, null, 227);
            }

            // Checked after the list panel is handled, so both panels end up collapsed whichever
            // of them were open.
            if (((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible)
            {
                ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible = false;
                UtilityFunctions.ShowHideButtonMapping(pnlButtonAssignments, false, ((MouseVM)this.DataContext).GetMouse.IsButtonListVisible, ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible, null, 227);
            }

            // Group 0's image is reset to the shared top-view image on every profile change.
            objMouseVM.GetMouse.SelectedProfile.GetSetButtonGroup[0].GroupImage = MainControl.topViewImage;
        }

        private void helpBtn_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// This Function indentifies wheter left click can be reassigned.
        /// </summary>
        /// <returns>True in dual mode or when left click is assigned to more than one button, otherwise false</returns>
        private bool CanAssignLeftClick()
        {
            // In dual mode left click may be reassigned at once, with no counting.
            Boolean LeftClickAssignmentExist = false;
            if (objMouseVM.GetMouse.SelectedProfile.IsDualMode)
            {
                return true;
            }
            int intLeftClickCount = 0;

            foreach (ButtonGroup btnGrp in ((MouseVM)this.DataContext).GetMouse.SelectedProfile.GetSetButtonGroup)
            {
                foreach (ButtonModel btn in btnGrp.ButtonList)
                {
                    // The comparison ignores spaces on both sides, so "Left Click" and "LeftClick"
                    // count as the same. The left-click display text is the first OthersDictionary
                    // entry keyed by the LeftClick enum name, and First throws if no such entry
                    // exists.
                    if (btn.AssignmentValue.Replace(" ", "") == ApplicationSetting.GetApplicationSettingInstance().OthersDictionary            // Get Display value for LeftClick from Json                        
                                                                                .Where(x => (x.Key == MouseAssignmentType.LeftClick.ToString()))            // where x.key is left click
                                                                                .First().Value.Replace(" ", ""))          // Select the value
                    {
                        intLeftClickCount++;
                    }

                    // Counting stops at two, the most the result needs. The inner break leaves the
                    // button loop and the matching check below leaves the group loop.
                    if (intLeftClickCount == 2)
                    {                                                                                                                  // If Both Buttons are assigned
                        break;
                    }
                }
                if (intLeftClickCount == 2)
                {                                                                                                                      // If Both Buttons are assigned
                    break;
                }
            }

            // One left-click assignment gives false and two or more give true. For example,
            // outside dual mode, left click assigned to a single button returns false.
            if (intLeftClickCount > 1)
            {                                                                                                                                               // If Both Buttons are assigned
                LeftClickAssignmentExist = true;                                                                                                                            // Cannot change devices as LeftClick cannot be reassigned to Right Hand Button
            }
            else
            {
                LeftClickAssignmentExist = false;
            }

            return LeftClickAssignmentExist;
        }

        /// <summary>
        /// This function responds to the return value of the save remapped button pop up window
        /// </summary>
        /// <param name="objWindow"></param>
        private string SaveRemappedResult(Ixtelin.Synapse3.SaveRemappedButton.MainWindow objWindow)
        {
            // Each known result string replays the matching popup button handler, passing the
            // popup as the sender.
            switch (objWindow.result)
            {
                case "Cancel":
                    // Retain button
                    btnPopupReturn_Click(objWindow, new RoutedEventArgs());

                    break;
                case "DontSave":
                    // Do not save remap
                    btnPopupDontSave_Click(objWindow, new RoutedEventArgs());

                    break;
                case "Save":
                    // Save remap
                    btnPopupSave_Click(objWindow, new RoutedEventArgs());

                    break;
            }

            // The result is returned unchanged. Any string other than the three handled ones is
            // also returned, but triggers no handler.
            return objWindow.result;
        }

        /// <summary>
        /// Method to get Device profile
        /// </summary>
        /// <returns></returns>
        public List<Profile> GetDeviceProfiles(long handle)
        {
            // Passes the handle straight to the profile controller client and returns its list.
            return objProfileControllerClient.GetProfilesByDeviceHandle(handle);
        }

        /// <summary>
        /// Event raised when user click slider button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void memoryHandle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks during a running slide are ignored. The flag is cleared by whichever
            // completion handler the started animation calls.
            if (isAnimationOnGoing)
            {
                return;
            }

            isAnimationOnGoing = true;

            // Any slider click dismisses the hybrid storage hint for good, saving
            // IsHybridStorageFirstLoad as false through UpdateSetting.
            if (popUpHybridStorage.Visibility == Visibility.Visible)
            {
                popUpHybridStorage.Visibility = Visibility.Collapsed;
                animationHybridStorage.Visibility = Visibility.Collapsed;

                //update the storage hint variable to false
                ApplicationSetting.GetApplicationSettingInstance().IsHybridStorageFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }

            // Collapsed means the panel is closed. In that case the panel is made visible first
            // and its width grows from 0 to 270 over half a second; otherwise it shrinks from 270
            // to 0.
            if (onBoardMemPanel.Visibility == Visibility.Collapsed)
            {
                DoubleAnimation objAnimation = new DoubleAnimation();
                objAnimation.BeginTime = TimeSpan.FromSeconds(0);
                objAnimation.Duration = TimeSpan.FromSeconds(0.5);
                objAnimation.From = 0;
                objAnimation.To = 270;
                onBoardMemPanel.Visibility = Visibility.Visible;
                // Each new animation replaces any earlier one on the width property and, by
                // default, holds its To value once finished, so the width stays at 270 until a
                // slide-out runs.
                objAnimation.EasingFunction = new ElasticEase
                {
                    EasingMode = EasingMode.EaseOut,
                    Oscillations = 0,
                    Springiness = 3
                };
                // The slide-in completion handler shows the first-load popup if it is still due
                // and clears the busy flag.
                objAnimation.Completed += this.OnBoardMemPanelSlideIn_Completed;
                onBoardMemPanel.BeginAnimation(Grid.WidthProperty, objAnimation);
            }
            else
            {
                // Closing the panel while the first-load popup is visible hides the popup and
                // saves IsFirstLoad as false, so it does not reappear on the next slide-in.
                if (popUpFirstLoad.Visibility == Visibility.Visible)
                {
                    popUpFirstLoad.Visibility = Visibility.Hidden;
                    animationOnBoard.Visibility = Visibility.Collapsed;
                    //update the onboard first use variable to false
                    ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
                    UtilityFunctions.UpdateSetting();
                }

                DoubleAnimation objAnimation = new DoubleAnimation();
                objAnimation.BeginTime = TimeSpan.FromSeconds(0);
                objAnimation.Duration = TimeSpan.FromSeconds(0.5);
                objAnimation.From = 270;
                objAnimation.To = 0;
                objAnimation.EasingFunction = new ElasticEase
                {
                    EasingMode = EasingMode.EaseOut,
                    Oscillations = 0,
                    Springiness = 3
                };
                // The slide-out handler collapses the panel only once the width reaches 0, so the
                // panel stays visible while it shrinks.
                objAnimation.Completed += this.OnBoardMemPanelSlideOut_Completed;
                onBoardMemPanel.BeginAnimation(Grid.WidthProperty, objAnimation);
            }
        }

        /// <summary>
        /// Callback event raised when animation completes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnBoardMemPanelSlideOut_Completed(object sender, EventArgs e)
        {
            onBoardMemPanel.Visibility = Visibility.Collapsed;
            isAnimationOnGoing = false;
        }

        /// <summary>
        /// Callback event raised when animation completes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnBoardMemPanelSlideIn_Completed(object sender, EventArgs e)
        {
            // IsFirstLoad stays true until the user closes the panel while the popup is showing,
            // so until then the popup returns on each slide-in.
            if (ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad)
            {
                popUpFirstLoad.Visibility = Visibility.Visible;
                animationOnBoard.Visibility = Visibility.Visible;
            }
            isAnimationOnGoing = false;
        }

        /// <summary>
        /// Hide animation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onBoardMemHide_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // This path does not check or set isAnimationOnGoing, yet its completion handler
            // clears it.
            DoubleAnimation objAnimation = new DoubleAnimation();
            // Repeats the slide-out from the slider handler: the width goes from 270 to 0 over
            // half a second, then the panel is collapsed.
            objAnimation.BeginTime = TimeSpan.FromSeconds(0);
            objAnimation.Duration = TimeSpan.FromSeconds(0.5);
            objAnimation.From = 270;
            objAnimation.To = 0;
            objAnimation.EasingFunction = new ElasticEase
            {
                EasingMode = EasingMode.EaseOut,
                Oscillations = 0,
                Springiness = 3
            };
            objAnimation.Completed += this.OnBoardMemPanelSlideOut_Completed;
            onBoardMemPanel.BeginAnimation(Grid.WidthProperty, objAnimation);
        }

        /// <summary>
        /// Shows the closed hand cursor while dragging
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onBoardProfilesList_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // GiveFeedback fires repeatedly during a drag, and each call builds a new Cursor from
            // the Hand-Close.cur resource stream in the common resources assembly.
            System.Windows.Input.Mouse.SetCursor(new System.Windows.Input.Cursor(Application.GetResourceStream(new Uri("pack://application:,,,/Ixtelin.Synapse3.CommonResources;component/Images/Hand-Close.cur")).Stream));
            // Marking the event handled stops it from routing further once the custom cursor is
            // set.
            e.Handled = true;
        }

        /// <summary>
        /// Launch plugin.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void configureLightpacs_Click(object sender, RoutedEventArgs e)
        {
            // The tab menu is looked up by the name MainTabMenu in this control's window, and its
            // view model receives the new plugin.
            TabMenu objTabMenu = (TabMenu)Window.GetWindow(this).FindName("MainTabMenu");
            TabMenuVM objTabMenuVM = (TabMenuVM)objTabMenu.DataContext;

            // The display name is the upper-cased resource for the chroma module key. Type is the
            // first pluginListDictionary key whose value equals the RGB plugin type, or the key
            // type's default when none matches.
            objTabMenuVM.CurentPlugin = new PluginModel()
            {
                Name = Application.Current.TryFindResource(Constants.IXTELIN_CHROMA_MODULE).ToString().ToUpper(),
                PluginCode = Constants.IXTELIN_CHROMA_MODULE,
                Type = UtilityFunctions.pluginListDictionary.Where(p => p.Value == (int)PluginEngine.Enums.PluginType.RGB).Select(p => p.Key).FirstOrDefault()
            };
        }

        /// <summary>
        /// This function is used to handle the mouse wheel navigation in Sensitivity Slider Screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CalibrationPanel_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The sender must be a StackPanel whose direct parent is a ScrollViewer. The offset
            // moves by Delta: from an offset of 300, a Delta of 120 (wheel up) gives 180, and -120
            // gives 420.
            var scrollViewer = (sender as StackPanel).Parent as ScrollViewer;
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
        }

        /// <summary>
        /// This function is used to update macro setting panel
        /// </summary>
        /// <param name="assignment"></param>
        public void UpdateMacroSettings(string assignment)
        {
            // The assignment is read as name|option id|option text|repeat count. An empty string
            // splits into one empty element, and that case takes the new-assignment branch below.
            string[] assignmentMacroValue = assignment.Split('|');
            MacrosConfigrationModel macrosConfigrationModel = new MacrosConfigrationModel();
            // AvailableMacros holds only names and ids; the full macro is loaded further down by
            // Guid for validation.
            macrosConfigrationModel.AvailableMacros = this.objMacroClient.GetAllNameAndIdOnly();
            if (assignment != string.Empty)
            {
                // matchingMacros is a deferred query that is re-evaluated at each FirstOrDefault.
                // Names are compared exactly, and the first of any duplicates wins.
                var matchingMacros = macrosConfigrationModel.AvailableMacros.Where(P => P.Name == assignmentMacroValue[0]);
                // An assignment holding the macro name alone keeps every option, so it takes the
                // first one, as a new assignment does.
                var playbackOptions = macrosConfigrationModel.PlaybackOptions.Where(P => assignmentMacroValue.Length < 2 || P.Id == Convert.ToInt16(assignmentMacroValue[1]));
                macrosConfigrationModel.SelectedMacro = matchingMacros.FirstOrDefault();
                // The repeat count is set only when a fourth part exists. For example,
                // "Fire|3|Repeat|5" gives RepeatCount 5, while "Fire|3" keeps the model's default.
                if (assignmentMacroValue.Length > 3)
                {
                    macrosConfigrationModel.RepeatCount = Convert.ToInt16(assignmentMacroValue[3]);
                }

                // Called with the model's option list before a playback option is selected below.
                this.UpdateMacroPlaybackSettings(matchingMacros.FirstOrDefault(), macrosConfigrationModel.PlaybackOptions);

                // A renamed or deleted macro matches no available one and is read as not Smart.
                if (matchingMacros.FirstOrDefault()?.Type != Contract.MacroLib.MacroType.Smart)
                {
                    macrosConfigrationModel.SelectedPlybackOption = playbackOptions.FirstOrDefault();
                }
                else
                {
                    // A Smart macro always gets the option with Id 4, ignoring any stored option
                    // id.
                    macrosConfigrationModel.SelectedPlybackOption = macrosConfigrationModel.PlaybackOptions.Where(p => p.Id == 4).FirstOrDefault();
                }
            }
            else if (macrosConfigrationModel.AvailableMacros.Count > 0)
            {
                // With no assignment, the first available macro is preselected. When there are no
                // macros at all, nothing is selected and the validation block below is skipped.
                macrosConfigrationModel.SelectedMacro = macrosConfigrationModel.AvailableMacros.FirstOrDefault();
                this.UpdateMacroPlaybackSettings(macrosConfigrationModel.SelectedMacro, macrosConfigrationModel.PlaybackOptions);
                if (macrosConfigrationModel.SelectedMacro.Type == Contract.MacroLib.MacroType.Smart)
                {
                    macrosConfigrationModel.SelectedPlybackOption = macrosConfigrationModel.PlaybackOptions.Where(p => p.Id == 4).FirstOrDefault();
                }
                else
                {
                    // A new assignment for a non-Smart macro takes the first playback option in
                    // the list.
                    macrosConfigrationModel.SelectedPlybackOption = macrosConfigrationModel.PlaybackOptions[0];
                }
            }

            // The model is published first, and the copy stored in oldButtonActionBaseModel keeps
            // the state exactly as it was built here.
            this.GetSetObjIBaseModel = macrosConfigrationModel;
            this.oldButtonActionBaseModel = macrosConfigrationModel.Copy();
            // The PropertyChanged handler is attached only after all properties are set, so
            // building the model raises no calls to it. With no selected macro it is never
            // attached.
            if (macrosConfigrationModel.SelectedMacro != null)
            {
                (this.GetSetObjIBaseModel as MacrosConfigrationModel).PropertyChanged += this.MacrosConfigurationModel_PropertyChanged;
                // A macro missing from the store or failing IsValid shows InvalidOBMFunctionMsg.
                // This method only ever makes that message visible; it never hides it.
                Macro tempMacro = new MacroClient().Get(macrosConfigrationModel.SelectedMacro.Guid);

                if (tempMacro == null || !tempMacro.IsValid())
                {
                    if (this.InvalidOBMFunctionMsg != null)
                    {
                        this.InvalidOBMFunctionMsg.Visibility = System.Windows.Visibility.Visible;
                    }
                }
                else
                {
                    // A blank macro mapping is built to carry the stored playback option text. The
                    // mapping is used only for the IsValid check below.
                    Mapping macroMapping = new Mapping() { MappingGroup = MappingGroup.Macro };

                    // Playback option text is matched against localized names in upper case, so a
                    // stored option written in another language matches none of the four and keeps
                    // the mapping's default, and so does an assignment without the option text.
                    if (assignmentMacroValue.Length > 2)
                    {
                        if (assignmentMacroValue[2].ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.After).ToUpper())
                        {
                            macroMapping.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.After;
                        }

                        if (assignmentMacroValue[2].ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.BeforeAndAfter).ToUpper())
                        {
                            macroMapping.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.BeforeAndAfter;
                        }

                        if (assignmentMacroValue[2].ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.Once).ToUpper())
                        {
                            macroMapping.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.Once;
                        }

                        if (assignmentMacroValue[2].ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.Repeat).ToUpper())
                        {
                            macroMapping.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.Repeat;
                        }
                    }

                    if (!macroMapping.IsValid() && this.InvalidOBMFunctionMsg != null)
                    {
                        this.InvalidOBMFunctionMsg.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
        }

    }
}
