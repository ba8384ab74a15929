/*
 * Handles device callbacks for on-board memory writes (DPI, DPI stages, button mappings, and
 * adding, deleting, renaming and switching profiles), plus the reset and load-completed events,
 * and manages the control's load and unload lifecycle. Each write callback runs on the UI thread.
 * It removes its guid from UtilityFunctions.OBMProcessingProfilesIds, the set of pending
 * operations whose ids the runAnimation handlers add before a write. It then adds or removes its
 * error index in UtilityFunctions.OBMErrorsInfoList. ShowOBMErrorTooltip and UpdateOBMErrorTooltip
 * turn that list into the error icon and its tooltip. MainControl_Loaded attaches profile and
 * device-list handlers. MainControl_Unloaded detaches them with the device callbacks, dismisses
 * open panels, disposes every service client and clears the DataContext.
 */
using Contract.Common;
using Contract.DefaultMappingsLib;
using Contract.LightingEffectsLib;
using Contract.MacroLib;
using Contract.MappingsLib;
using Contract.SwapMouseButtonsLib;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.Mouse;
using Ixtelin.Synapse3.ProfileControl;
using Ixtelin.Synapse3.SensitivityPollingControl;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Xaml;
using DeviceInfo = Contract.Common.DeviceInfo;
using Point = System.Drawing.Point;
using System.Security.Cryptography;


namespace Ixtelin.Mouse.UI
{
    /// <summary>
    /// MainControl.xaml
    /// </summary>

    public partial class MainControl
    {
       /// <summary>
       /// Asks the default-mappings client for the current device's mappings and stores them in
       /// _defaultMappings. The field keeps its previous value until the awaited call returns.
       /// </summary>
       private async Task SetDefaultMappings()
        {
            _defaultMappings =
                await
                    _defaultMappingsClient.GetByDeviceHandle(
                        ApplicationSetting.GetApplicationSettingInstance()
                            .CurrentDevice.Handle);
        }

        private void SetIsRightHanded()
        {
            // Without a selected profile the handedness is not queried at all.
            if (objMouseVM.GetMouse.SelectedProfile == null) return;
            SwapMouseButtons swapMouseButton =
                _swapMouseButtonsClient.GetByDeviceHandle(
                    ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
            // A null result from the client leaves IsRightHanded as it was.
            if (swapMouseButton != null) objMouseVM.GetMouse.IsRightHanded = swapMouseButton.RightHandedMouse;
        }

        /// <summary>
        /// Called right after a failure adds index to the error list. With exactly one error, the
        /// tooltip names that error. With several, it uses the generic text. With none, the icon is
        /// left as it is. The message comes from the passed index, not from the list, so callers
        /// must pass the index they just recorded.
        /// </summary>
        public void ShowOBMErrorTooltip(int index)
        {
            // show single error
            if (UtilityFunctions.OBMErrorsInfoList.Count == 1)
            {
                customizeTabErrorIcon.Visibility = Visibility.Visible;
                string _errorTooltip =
                    Application.Current.TryFindResource("customizeTabErrorIconTooltipText3").ToString();
                // The resource text carries a "(0)" token that is replaced by the error's own
                // code. For example, DpiStageError turns "(0)" into "(1)". An index matching no
                // case keeps "(0)".
                switch (index)
                {
                    case (int)OBMErrorIndex.DpiError:
                        _errorTooltip = _errorTooltip.Replace("(0)", "(0)");
                        break;
                    case (int)OBMErrorIndex.DpiStageError:
                        _errorTooltip = _errorTooltip.Replace("(0)", "(1)");
                        break;
                    case (int)OBMErrorIndex.ButtonMappingError:
                        _errorTooltip = _errorTooltip.Replace("(0)", "(2)");
                        break;
                    case (int)OBMErrorIndex.ProfilesError:
                        _errorTooltip = _errorTooltip.Replace("(0)", "(3)");
                        break;
                    case (int)OBMErrorIndex.DefaultProfileError:
                        _errorTooltip = _errorTooltip.Replace("(0)", "(4)");
                        break;

                }
                customizeTabErrorIconToolTip.Content = _errorTooltip;
                return;
            }
            if (UtilityFunctions.OBMErrorsInfoList.Count > 1)
            {
                customizeTabErrorIcon.Visibility = Visibility.Visible;
                customizeTabErrorIconToolTip.Content =
                    Application.Current.TryFindResource("customizeTabErrorIconTooltipText1").ToString();
            }
        }

        /// <summary>
        /// Rebuilds the icon from the list alone, so it is used after an entry is removed. An empty
        /// list collapses the icon, unlike ShowOBMErrorTooltip, which never hides it.
        /// </summary>
        public void UpdateOBMErrorTooltip()
        {
            if (UtilityFunctions.OBMErrorsInfoList.Count == 0)
            {
                customizeTabErrorIcon.Visibility = Visibility.Collapsed;
                return;
            }
            // Check for single error
            if (UtilityFunctions.OBMErrorsInfoList.Count == 1)
            {
                customizeTabErrorIcon.Visibility = Visibility.Visible;
                string _errorTooltip =
                    Application.Current.TryFindResource("customizeTabErrorIconTooltipText3").ToString();
                // With one entry left, that entry picks the code. For example, a list holding only
                // ButtonMappingError produces "(2)".
                switch (UtilityFunctions.OBMErrorsInfoList.FirstOrDefault())
                {
                    case (int)OBMErrorIndex.DpiError:
                        _errorTooltip = _errorTooltip.Replace("(0)", "(0)");
                        break;
                    case (int)OBMErrorIndex.DpiStageError:
                        _errorTooltip = _errorTooltip.Replace("(0)", "(1)");
                        break;
                    case (int)OBMErrorIndex.ButtonMappingError:
                        _errorTooltip = _errorTooltip.Replace("(0)", "(2)");
                        break;
                    case (int)OBMErrorIndex.ProfilesError:
                        _errorTooltip = _errorTooltip.Replace("(0)", "(3)");
                        break;
                    case (int)OBMErrorIndex.DefaultProfileError:
                        _errorTooltip = _errorTooltip.Replace("(0)", "(4)");
                        break;
                }
                customizeTabErrorIconToolTip.Content = _errorTooltip;
                return;
            }
            if (UtilityFunctions.OBMErrorsInfoList.Count > 1)
            {
                customizeTabErrorIcon.Visibility = Visibility.Visible;
                customizeTabErrorIconToolTip.Content =
                    Application.Current.TryFindResource("customizeTabErrorIconTooltipText1").ToString();
            }
        }
        /// <summary>
        /// Dispatcher.Invoke runs the body synchronously on the UI thread, because it changes
        /// controls and the shared lists. The calling thread waits until it finishes. Here index is
        /// the error category reported with the result.
        /// </summary>
        void Dec_OnEventSetDpiChanged(Contract.Common.Device device, int index, Guid guid, bool success)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    RzLogger.WriteLine("CallBack: OnEventSetDpiChanged Received" + Environment.NewLine + "Device : " +
                                       Environment.NewLine + "{" + Environment.NewLine + device + Environment.NewLine +
                                       "}" + Environment.NewLine +
                                       "Index = " + index + Environment.NewLine + "Guid = " + guid +
                                       Environment.NewLine + "Success = " + success);

                    // Clears the pending entry that UtilityFunctions_runAnimationForDpi recorded
                    // for this profile.
                    UtilityFunctions.OBMProcessingProfilesIds.Remove(guid);
                    // if there are no changes pending then hide loading animation
                    if (UtilityFunctions.OBMProcessingProfilesIds.Count == 0)
                    {
                        // The spinner is hidden only once no write is pending. For example, if a
                        // DPI write and a stage write are both outstanding, the first callback
                        // leaves it visible.
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;
                    }

                    if (success)
                    {
                        // The tooltip is rebuilt only when an error is actually cleared. A success
                        // with no recorded error changes nothing visible.
                        if (UtilityFunctions.OBMErrorsInfoList.Contains(index))
                        {
                            UtilityFunctions.OBMErrorsInfoList.Remove(index);
                            UpdateOBMErrorTooltip();
                        }
                    }
                    else
                    {
                        // A failure adds its index once, so repeated failures of one operation
                        // keep its own message and one success clears it.
                        if (!UtilityFunctions.OBMErrorsInfoList.Contains(index)) UtilityFunctions.OBMErrorsInfoList.Add(index);
                        // The single-error text is built from this callback's index.
                        ShowOBMErrorTooltip(index);
                    }

                }
                catch (Exception)
                {

                }
            }));
        }
        /// <summary>
        /// Same flow as the DPI callback. A successful mapping write also refreshes the stored
        /// macro list, because mappings can reference macros.
        /// </summary>
        void Dec_OnEventSetMappingsChanged(Contract.Common.Device device, int index, Guid guid, Mappings mapping, bool success)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    RzLogger.WriteLine("CallBack: OnEventSetMappingsChanged Received" + Environment.NewLine + "Device : " +
                                       Environment.NewLine + "{" + Environment.NewLine + device + Environment.NewLine +
                                       "}" + Environment.NewLine +
                                       "Index = " + index + Environment.NewLine + "Guid = " + guid +
                                       Environment.NewLine + "Success = " + success);

                    // Removes the guid added before the mapping write started, so the pending
                    // count can reach zero.
                    UtilityFunctions.OBMProcessingProfilesIds.Remove(guid);
                    // if there are no changes pending then hide loading animation
                    if (UtilityFunctions.OBMProcessingProfilesIds.Count == 0)
                    {
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;
                    }

                    if (success)
                    {
                        if (UtilityFunctions.OBMErrorsInfoList.Contains(index))
                        {
                            UtilityFunctions.OBMErrorsInfoList.Remove(index);
                            UpdateOBMErrorTooltip();
                        }
                        // Runs only on success; a failed write leaves the macro list as it was.
                        objMouseVM.UpdateStoredMacrosList();
                    }
                    else
                    {
                        // The index is recorded at most once, so the error list never holds
                        // duplicates.
                        if (!UtilityFunctions.OBMErrorsInfoList.Contains(index)) UtilityFunctions.OBMErrorsInfoList.Add(index);
                        ShowOBMErrorTooltip(index);
                    }

                }
                catch (Exception)
                {

                }
            }));
        }
        /// <summary>
        /// Marks the selected profile's write as pending before the spinner is shown. The matching
        /// callback removes the id. The Add runs on the raising thread, outside the dispatcher, and
        /// it needs SelectedProfile and its DeviceProfile to be non-null.
        /// </summary>
        void UtilityFunctions_runAnimationForDpi(object sender, EventArgs e)
        {
            UtilityFunctions.OBMProcessingProfilesIds.Add(objMouseVM.SelectedProfile.DeviceProfile.ProfileId);
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                customizeTabBusyAnimation.Visibility = Visibility.Visible;
            }));
        }

        /// <summary>
        /// DPI-stage callback, with the same pending-set and error-list handling as the DPI one.
        /// </summary>
        void Dec_OnEventSetDpiStagesChanged(Contract.Common.Device device, int index, Guid guid, bool success)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    RzLogger.WriteLine("CallBack: OnEventSetDpiStagesChanged Received" + Environment.NewLine +
                                       "Device : " + Environment.NewLine + "{" + Environment.NewLine + device +
                                       Environment.NewLine + "}" + Environment.NewLine +
                                       "Index = " + index + Environment.NewLine + "Guid = " + guid +
                                       Environment.NewLine + "Success = " + success);

                    // Pairs with the Add in UtilityFunctions_runAnimationForDpiStages.
                    UtilityFunctions.OBMProcessingProfilesIds.Remove(guid);
                    // if there are no changes pending then hide loading animation
                    if (UtilityFunctions.OBMProcessingProfilesIds.Count == 0)
                    {
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;
                    }


                    // Success removes this category from the error list, and the tooltip is
                    // recomputed from what remains.
                    if (success)
                    {
                        if (UtilityFunctions.OBMErrorsInfoList.Contains(index))
                        {
                            UtilityFunctions.OBMErrorsInfoList.Remove(index);
                            UpdateOBMErrorTooltip();
                        }
                    }
                    else
                    {
                        if (!UtilityFunctions.OBMErrorsInfoList.Contains(index)) UtilityFunctions.OBMErrorsInfoList.Add(index);
                        ShowOBMErrorTooltip(index);
                    }
                }
                catch (Exception)
                {

                }
            }));
        }

        /// <summary>
        /// Same as the DPI variant: it records the selected profile id as pending, then shows the
        /// spinner through the dispatcher.
        /// </summary>
        void UtilityFunctions_runAnimationForDpiStages(object sender, EventArgs e)
        {
            UtilityFunctions.OBMProcessingProfilesIds.Add(objMouseVM.SelectedProfile.DeviceProfile.ProfileId);
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                customizeTabBusyAnimation.Visibility = Visibility.Visible;
            }));
        }
        /// <summary>
        /// Profile-add callback. Unlike the DPI and mapping callbacks, it hides the spinner no
        /// matter how many writes are still pending.
        /// </summary>
        void Dec_OnEventAddProfileChanged(Contract.Common.Device device, int index, Guid guid, bool success)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    RzLogger.WriteLine("CallBack: OnEventAddProfileChanged Received" + Environment.NewLine + "Device : " +
                                       Environment.NewLine + "{" + Environment.NewLine + device + Environment.NewLine +
                                       "}" + Environment.NewLine +
                                       "Index = " + index + Environment.NewLine + "Guid = " + guid +
                                       Environment.NewLine + "Success = " + success);
                    UtilityFunctions.OBMProcessingProfilesIds.Remove(guid);
                    // Hidden without checking OBMProcessingProfilesIds.Count.
                    customizeTabBusyAnimation.Visibility = Visibility.Hidden;


                    if (success)
                    {
                        if (UtilityFunctions.OBMErrorsInfoList.Contains(index))
                        {
                            UtilityFunctions.OBMErrorsInfoList.Remove(index);
                            UpdateOBMErrorTooltip();
                        }
                        // Where(...).FirstOrDefault() gives the first slot with this index, or
                        // null when there is none. Only an existing slot is re-enabled.
                        if (objMouseVM.GetMouse.MouseOnBoardMemoryList.Where(d => d.Index==index).FirstOrDefault() != null)
                        {
                            objMouseVM.GetMouse.MouseOnBoardMemoryList.Where(
                                    d => d.Index == index)
                                .FirstOrDefault().IsEnabled = true;
                        }
                        // After a successful add, both the macro list and the slot information are
                        // reloaded from the device state.
                        objMouseVM.UpdateStoredMacrosList();
                        objMouseVM.UpdateOnBoardMemorySlotsInfo();
                    }
                    else
                    {
                        // On failure the slot is still re-enabled, so it does not stay disabled
                        // after a failed add.
                        if (objMouseVM.GetMouse.MouseOnBoardMemoryList.Where(d => d.Index == index).FirstOrDefault() != null)
                        {
                            objMouseVM.GetMouse.MouseOnBoardMemoryList.Where(
                                  d => d.Index == index)
                              .FirstOrDefault().IsEnabled = true;
                        }

                        // Failure records the index once and shows its single-error text.
                        if (!UtilityFunctions.OBMErrorsInfoList.Contains(index)) UtilityFunctions.OBMErrorsInfoList.Add(index);
                        ShowOBMErrorTooltip(index);
                    }
                }
                catch (Exception)
                {

                }
            }));
        }

        /// <summary>
        /// Profile-delete callback. Like add, it hides the spinner unconditionally, but it does not
        /// touch slot enablement.
        /// </summary>
        void Dec_OnEventDeleteProfileChanged(Contract.Common.Device device, int index, Guid guid, bool success)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    RzLogger.WriteLine("CallBack: OnEventDeleteProfileChanged Received" + Environment.NewLine +
                                       "Device : " + Environment.NewLine + "{" + Environment.NewLine + device +
                                       Environment.NewLine + "}" + Environment.NewLine + "Index = " + index +
                                       Environment.NewLine + "Guid = " + guid + Environment.NewLine + "Success = " +
                                       success);

                    UtilityFunctions.OBMProcessingProfilesIds.Remove(guid);
                    customizeTabBusyAnimation.Visibility = Visibility.Hidden;

                    // Success clears any recorded error for this index, then reloads macros and
                    // slot information.
                    if (success)
                    {
                        if (UtilityFunctions.OBMErrorsInfoList.Contains(index))
                        {
                            UtilityFunctions.OBMErrorsInfoList.Remove(index);
                            UpdateOBMErrorTooltip();
                        }
                        objMouseVM.UpdateStoredMacrosList();
                        objMouseVM.UpdateOnBoardMemorySlotsInfo();
                    }
                    else
                    {
                        // Failure records the index once and shows its single-error text.
                        if (!UtilityFunctions.OBMErrorsInfoList.Contains(index)) UtilityFunctions.OBMErrorsInfoList.Add(index);
                        ShowOBMErrorTooltip(index);
                    }
                }
                catch (Exception)
                {

                }
            }));
        }

        /// <summary>
        /// Rename reports no index, so its errors are tracked as profile errors.
        /// </summary>
        void Dec_OnEventRenameProfileChanged(Contract.Common.Device device, Guid guid, bool success)
        {
            // Synchronous UI-thread hop; logging, error bookkeeping and the slot update all run
            // inside it.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    RzLogger.WriteLine("CallBack: OnEventRenameProfileChanged Received" + Environment.NewLine +
                                       "Device : " + Environment.NewLine + "{" + Environment.NewLine + device +
                                       Environment.NewLine + "}" + Environment.NewLine +
                                       "Guid = " + guid + Environment.NewLine + "Success = " + success);

                    // With this fixed category, rename and profile-switch failures share one error
                    // entry. A success of either one clears it.
                    var index = (int)OBMErrorIndex.ProfilesError; // there is no index for rename profile
                    UtilityFunctions.OBMProcessingProfilesIds.Remove(guid);
                    customizeTabBusyAnimation.Visibility = Visibility.Hidden;

                    if (success)
                    {
                        if (UtilityFunctions.OBMErrorsInfoList.Contains(index))
                        {
                            UtilityFunctions.OBMErrorsInfoList.Remove(index);
                            UpdateOBMErrorTooltip();
                        }
                    }
                    else
                    {
                        if (!UtilityFunctions.OBMErrorsInfoList.Contains(index)) UtilityFunctions.OBMErrorsInfoList.Add(index);
                        ShowOBMErrorTooltip(index);
                    }

                    // A successful rename is applied to the slot whose profile id matches the
                    // callback guid. The new name and device profile are taken from the currently
                    // selected profile, so this assumes that profile is still selected.
                    foreach (var slot in objMouseVM.GetMouse.MouseOnBoardMemoryList)
                    {
                        // Every slot whose profile id equals the guid is updated. On failure, no
                        // slot changes.
                        if (success && guid == slot.Profile.DeviceProfile.ProfileId)
                        {
                            // The name is written to the slot's current DeviceProfile object, and
                            // the next line replaces that object.
                            slot.Profile.DeviceProfile.Name = ((MouseVM) DataContext).SelectedProfile.ProfileNameLocal;
                            slot.Profile.ProfileNameLocal = ((MouseVM) DataContext).SelectedProfile.ProfileNameLocal;
                            slot.Profile.DeviceProfile = ((MouseVM) DataContext).SelectedProfile.DeviceProfile;

                        }
                    }
                }
                catch (Exception)
                {

                }
            }));
        }

        /// <summary>
        /// Profile-switch callback. Like rename, it records its errors as profile errors.
        /// </summary>
        void Dec_OnEventSetProfileChanged(Contract.Common.Device device, Guid guid, bool success)
        {
            // Synchronous UI-thread hop for the profile-switch result.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    RzLogger.WriteLine("CallBack: OnEventSetProfileChanged Received" + Environment.NewLine + "Device : " +
                                       Environment.NewLine + "{" + Environment.NewLine + device + Environment.NewLine +
                                       "}" + Environment.NewLine +
                                       "Guid = " + guid + Environment.NewLine + "Success = " + success);

                    // Shares the ProfilesError entry with rename, as the comment above the method
                    // notes.
                    var index = (int)OBMErrorIndex.ProfilesError; // there is no index for set profile

                    UtilityFunctions.OBMProcessingProfilesIds.Remove(guid);
                    customizeTabBusyAnimation.Visibility = Visibility.Hidden;

                    if (success)
                    {
                        if (UtilityFunctions.OBMErrorsInfoList.Contains(index))
                        {
                            UtilityFunctions.OBMErrorsInfoList.Remove(index);
                            UpdateOBMErrorTooltip();
                        }
                        // On success the on-board memory view is reinitialised, and then slot
                        // information is refreshed.
                        objMouseVM.InitializeOBM();
                        objMouseVM.UpdateOnBoardMemorySlotsInfo();
                    }
                    else
                    {
                        // Failure records ProfilesError once and shows its single-error text.
                        if (!UtilityFunctions.OBMErrorsInfoList.Contains(index)) UtilityFunctions.OBMErrorsInfoList.Add(index);
                        ShowOBMErrorTooltip(index);
                    }
                }
                catch (Exception)
                {

                }
            }));
        }

        /// <summary>
        /// Reacts only when the event's Product_ID matches the current device's; events for other
        /// devices are ignored.
        /// </summary>
        void Dec_OnEventResetOnboardMemChanged(Contract.Common.Device device, bool success)
        {
            if (device.Product_ID == ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                // BeginInvoke queues the work and returns at once, unlike the write callbacks,
                // which block on Invoke. The async lambda lets InitializeOBM be awaited on the UI
                // thread.
                Dispatcher.BeginInvoke(new Action(async () =>
                {
                    // Profiles are reloaded before the active profile is looked up and selected by
                    // name.
                    ReloadProfiles();

                    // IsCallFromUI is set to false only around SetProfile, so that the selection
                    // is flagged as not coming from the user. It is set back to true right after.
                    var activeProfile = objProfileControllerClient.GetActiveProfileByDeviceHandle(device.Handle);
                    (DataContext as MouseVM).GetMouse.IsCallFromUI = false;
                    custProfile.SetProfile(activeProfile.Name);
                    (DataContext as MouseVM).GetMouse.IsCallFromUI = true;

                    // The on-board memory view is rebuilt last, after the profile selection has
                    // been applied.
                    await objMouseVM.InitializeOBM();
                }),null);
            }
        }

        /// <summary>
        /// Only events for the current device's Product_ID are handled.
        /// </summary>
        void Dec_OnEventLoadingOnboardMemCompleted(Contract.Common.Device device)
        {
            if (device.Product_ID == ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                Dispatcher.BeginInvoke(new Action(async () =>
                {
                    // Reloads profiles, then awaits the refresh of the stored macro list.
                    ReloadProfiles();
                    await objMouseVM.UpdateStoredMacrosList();
                }),null);
            }
        }

        void Dec_OnEventOBMImportProfileCompleted(Contract.Common.Device device, Guid profileID)
        {
            if (device.Product_ID == ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                }),null);
            }
        }
        /// <summary>
        /// Requests cancellation on the three background workers. CancelAsync only signals, and
        /// each worker must observe the request.
        /// </summary>
        private void MainControl_Unloaded(object sender, RoutedEventArgs e)
        {
            worker.CancelAsync();
            workerPerformance.CancelAsync();
            workerCalibration.CancelAsync();

            // When the high-contrast flag is set, the flag is cleared and the method returns at
            // once. None of the cleanup below runs on that unload.
            if (ApplicationSetting.GetApplicationSettingInstance().WindowsHighContrastTheme)
            {
                ApplicationSetting.GetApplicationSettingInstance().WindowsHighContrastTheme = false;
                return;
            }

            // Each visible first-load pop-up is dismissed and its flag is cleared and saved.
            // MainControl_Loaded shows these pop-ups only while their flags are true, so they do
            // not reappear.
            if (popUpIxtelinHypershift.Visibility == Visibility.Visible)
            {
                popUpIxtelinHypershift.Visibility = Visibility.Hidden;
                animationIxtelinHypershift.Visibility = Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsHypershiftFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }
            if (popUpHybridStorage.Visibility == Visibility.Visible)
            {
                popUpHybridStorage.Visibility = Visibility.Hidden;
                animationHybridStorage.Visibility = Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsHybridStorageFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }
            if (popUpFirstLoad.Visibility == Visibility.Visible)
            {
                popUpFirstLoad.Visibility = Visibility.Collapsed;
                animationOnBoard.Visibility = Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }
            // tbPluginSubMenu.SelectedIndex set to -1 leaves the plugin sub-menu with no
            // selection.
            selectedTabIndexInitialized = true;
            tbPluginSubMenu.SelectedIndex = -1;
            // Each flag is cleared before ShowHideButtonMapping is called, because the call
            // receives the current flag values as arguments.
            if (((MouseVM)DataContext).GetMouse.IsButtonListVisible)
            {
                ((MouseVM)DataContext).GetMouse.IsButtonListVisible = false;
                UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, false, ((MouseVM)DataContext).GetMouse.IsButtonListVisible, ((MouseVM)DataContext).GetMouse.IsButtonActionVisible, rectDummyButtonList, 227);
            }
            if (((MouseVM)DataContext).GetMouse.IsButtonActionVisible)
            {
                ((MouseVM)DataContext).GetMouse.IsButtonActionVisible = false;
                UtilityFunctions.ShowHideButtonMapping(pnlButtonAssignments, false, ((MouseVM)DataContext).GetMouse.IsButtonListVisible, ((MouseVM)DataContext).GetMouse.IsButtonActionVisible, rectDummyButtonList, 227);
            }

            // Closes the on-board memory panel and the macro list. The busy spinner and the error
            // icon are then hidden. The error list itself is not cleared.
            CloseOBMPanel();
            customizeTabBusyAnimation.Visibility = Visibility.Hidden;
            customizeTabErrorIcon.Visibility = Visibility.Collapsed;

                getSetObjIBaseModel = null;
                oldButtonActionBaseModel = null;
                // Detaches handlers from events on the shared settings instance, UtilityFunctions,
                // the top view and the profile control. This stops those sources from calling into
                // the control after it is unloaded.
                ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.CollectionChanged -= PlugedDevices_CollectionChanged;
                UtilityFunctions.LanguageChange -= this.UtilityFunctions_LanguageChanged;
                UtilityFunctions.runAnimationForDpiStages -= UtilityFunctions_runAnimationForDpiStages;
                UtilityFunctions.runAnimationForDpi -= UtilityFunctions_runAnimationForDpi;
                objMouseTopViewControl.CheckDirtyChanges -= ObjMouseTopViewControl_CheckDirtyChanges;
                UtilityFunctions.runAnimationForDpiStages -= UtilityFunctions_runAnimationForDpiStages;
                UtilityFunctions.runAnimationForDpi -= UtilityFunctions_runAnimationForDpi;

                custProfile.ReloadProfiles -= ReloadProfiles;
                custProfile.ResetProfile -= ResetProfile;
                custProfile.InvokeProfileActions -= CustProfile_InvokeProfileActions;

                UtilityFunctions.RemoveCurrentPluginCallBack();

            // The device callbacks are detached only when dec exists. Each handler in this file is
            // removed here.
            if (dec != null)
            {
                dec.OnProfileChanged -= Dec_OnProfileChanged;
                dec.OnEventResetOnboardMemChanged -= Dec_OnEventResetOnboardMemChanged;
                dec.OnEventLoadingOnboardMemCompleted -= Dec_OnEventLoadingOnboardMemCompleted;
                dec.OnEventOBMImportProfileCompleted -= Dec_OnEventOBMImportProfileCompleted;
                dec.OnEventSetProfileChanged -= Dec_OnEventSetProfileChanged;
                dec.OnEventRenameProfileChanged -= Dec_OnEventRenameProfileChanged;
                dec.OnEventDeleteProfileChanged -= Dec_OnEventDeleteProfileChanged;
                dec.OnEventAddProfileChanged -= Dec_OnEventAddProfileChanged;
                dec.OnEventSetDpiStagesChanged -= Dec_OnEventSetDpiStagesChanged;
                dec.OnEventSetDpiChanged -= Dec_OnEventSetDpiChanged;
                dec.OnEventSetMappingsChanged -= Dec_OnEventSetMappingsChanged;
            }

            UtilityFunctions.ThemeChange -= UtilityFunctions_ThemeChange;
            RemoveHooks();

                // Resets the per-tab flags, so each tab starts from false when the control is
                // loaded again.
                bCustomizeTab = false;
            bPerformanceTab = false;
            bLightingTab = false;

            // Each client is disposed through ?. and then set to null, so a repeated unload skips
            // clients that are already gone.
            objProfileControllerClient?.Dispose();
            objProfileControllerClient = null;
            objMacroClient?.Dispose();
            objMacroClient = null;
            objMappingClient?.Dispose();
            objMappingClient = null;
            objOnBoardMemClient?.Dispose();
            objOnBoardMemClient = null;
            _swapMouseButtonsClient?.Dispose();
            _swapMouseButtonsClient = null;
            _defaultMappingsClient?.Dispose();
            _defaultMappingsClient = null;
            _keyLib?.Dispose();
            _keyLib = null;
            _keyHelper?.Dispose();
            _keyHelper = null;
            effectsClient?.Dispose();
            effectsClient = null;
            btnGroupListJson = string.Empty;
            // DataContext is cleared last, because the earlier steps cast it to MouseVM.
            objMouseVM?.Unload();
            PluginViewContent.Content = null;
            objMouseTopViewControl.DataContext = null;
            DataContext = null;
            
            

        }
        /// <summary>
        /// When the on-board memory panel is open, it is collapsed and its width set to 0. A
        /// visible first-load pop-up is dismissed with its flag cleared and saved. When the macro
        /// list is expanded, shown by the bottom expander icon, the icons are swapped back and the
        /// list is collapsed to height 0.
        /// </summary>
        private void CloseOBMPanel()
        {
            if (onBoardMemPanel.Visibility == Visibility.Visible)
            {
                if (popUpFirstLoad.Visibility == Visibility.Visible)
                {
                    popUpFirstLoad.Visibility = Visibility.Collapsed;
                    animationOnBoard.Visibility = Visibility.Hidden;
                    ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
                    UtilityFunctions.UpdateSetting();
                }
                onBoardMemPanel.Width = 0;
                onBoardMemPanel.Visibility = Visibility.Collapsed;
            }
            if (expanderIconBottom.Visibility == Visibility.Visible)
            {
                expanderIconTop.Visibility = Visibility.Visible;
                expanderIconBottom.Visibility = Visibility.Collapsed;
                macrosListPanel.Height = 0;
                macrosListPanel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Attaches the device-list and profile-control handlers that MainControl_Unloaded
        /// detaches. Loads and unloads must stay paired, or a handler would run twice.
        /// </summary>
        private void MainControl_Loaded(object sender, RoutedEventArgs e)
        {
            ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.CollectionChanged += PlugedDevices_CollectionChanged;
            // Uses ActualHeight, which holds the laid-out size once Loaded is raised.
            TabMainGrid.Height = MainPanel.ActualHeight - 48;
            // The first-load pop-ups are shown only while their settings flags are true.
            // Dismissing them in MainControl_Unloaded clears the flags.
            if(ApplicationSetting.GetApplicationSettingInstance().IsHybridStorageFirstLoad)
            {
                popUpHybridStorage.Visibility = Visibility.Visible;
                animationHybridStorage.Visibility = Visibility.Visible;
            }
            if (ApplicationSetting.GetApplicationSettingInstance().IsHypershiftFirstLoad)
            {
                popUpIxtelinHypershift.Visibility = Visibility.Visible;
                animationIxtelinHypershift.Visibility = Visibility.Visible;
            }
            custProfile.ReloadProfiles += ReloadProfiles;
            custProfile.ResetProfile += ResetProfile;
            custProfile.InvokeProfileActions += CustProfile_InvokeProfileActions;
            // Every load ends with _isLoading false and the dual-mode toggle unchecked.
            _isLoading = false;
            btnDualModeToggle.IsChecked = false;
        }

        }
    }
