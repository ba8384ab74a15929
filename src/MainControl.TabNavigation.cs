/*
 * Handles the plugin sub-menu tab strip (tbPluginSubMenu) and the button list beside it. A click
 * on a tab header is matched to a tab by its upper-cased header text. If the button assignment
 * being edited differs from its saved copy, the save-remap dialog comes first, and its answer can
 * stop the switch. The newly opened tab then gets its layout and one-time data loads. Press,
 * release, hover and leave handlers on the header labels share the press flags and change label
 * opacity and colour. Picking a button in the list focuses it, selects its assignment function and
 * builds the pipe-joined value string handed to DisplayUI.
 */
using Contract.Common;
using Gma.System.MouseKeyHook;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
using Ixtelin.Synapse3.CalibrationControl;
using Ixtelin.Synapse3.CalibrationControlVM;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.DynamicTabMenu;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ProfileControl;
using Ixtelin.Synapse3.SaveRemappedButton;
using Ixtelin.Synapse3.SensitivityPollingControl;
using Ixtelin.Synapse3.SwitchProfile;
using Synapse3.Macros.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using WPF = System.Windows.Media;
using System.Windows.Threading;
using Ixtelin.Synapse3.TurboMode;

namespace Ixtelin.Mouse.UI
{ 
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {

        /// <summary>
        /// To navigate on selected tab in customize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void PluginMenu_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The handler is async void, so an exception that escaped would be rethrown on the
            // dispatcher; the catch logs it with the current device name instead, and this also
            // covers the casts below.
            try
            {
                string header = string.Empty;
                // Only presses whose source is a header Label or an RzTabItem are handled; presses
                // on anything else in the strip pass through untouched.
                if (e.Source is Label || e.Source is RzTabItem)
                {
                    // The clicked header text is upper-cased with the invariant culture so the
                    // match is case-insensitive; for example a label showing "Performance" becomes
                    // "PERFORMANCE". An RzTabItem's Header is cast to ContentControl and its
                    // Content is used.
                    if (e.Source is Label)
                        header = (((Label)e.Source).Content.ToString()).ToUpper(CultureInfo.InvariantCulture);
                    else if (e.Source is RzTabItem)
                        header = (((ContentControl)((RzTabItem)e.Source).Header).Content.ToString()).ToUpper(CultureInfo.InvariantCulture);

                    int iTabIterator = 0;
                    // Linear search over the tabs. Every item must be an RzTabItem whose Header is
                    // a Label; any other item throws an InvalidCastException, which the catch
                    // logs.
                    for (iTabIterator = 0; iTabIterator < tbPluginSubMenu.Items.Count; iTabIterator++)
                    {
                        // Both sides are upper-cased, so string.Equals, an ordinal comparison,
                        // acts here as a case-insensitive match.
                        if (string.Equals((((Label)((RzTabItem)tbPluginSubMenu.Items[iTabIterator]).Header).Content).ToString().ToUpper(CultureInfo.InvariantCulture), header))
                        {
                            // Stopping at the first match means that when two headers have the
                            // same text, the earlier tab is the one used.
                            break;
                        }
                    }

                    // A label that is no tab header leaves the tabs as they are.
                    if (iTabIterator == tbPluginSubMenu.Items.Count)
                    {
                        return;
                    }

                    TabItem sti = tbPluginSubMenu.Items[iTabIterator] as TabItem;

                    // Pressing the tab that is already selected does nothing: there is no remap
                    // prompt, no reload and no change to the flags.
                    if (sti == tbPluginSubMenu.SelectedItem as TabItem)
                    {
                        return;
                    }

                    // The flag is set before the remap prompt, so it stays true even when the
                    // dialog is cancelled and the switch is abandoned.
                    isFromTabItemClick = true;
                    // Once selectedTabIndexInitialized is true, the press does not switch tabs
                    // here; the else branch puts the selection back to the index held in
                    // navigation history.
                    if (!selectedTabIndexInitialized)
                    {
                        string remap = string.Empty;
                        // The prompt appears only when the original and current assignment models
                        // both exist, the change did not come from a remap, and Compare reports
                        // that they differ. The other handlers in this file use
                        // IsButtonAssignmentValueChanged for the same check.
                        if (oldButtonActionBaseModel != null && GetSetObjIBaseModel != null && !isFromRemap && !GetSetObjIBaseModel.Compare(oldButtonActionBaseModel))
                        {
                            // The dialog's answer is kept in remap and passed to
                            // CommonOperationsBeforeOpeningTab; when no prompt is shown, remap
                            // stays an empty string.
                            remap = ShowSaveRemappedWindow();
                            if (remap == "Cancel")
                            {
                                // On "Cancel", isCancelRemap records the choice and the press is
                                // marked handled, so the tab control never selects the new tab.
                                isCancelRemap = true;
                                e.Handled = true;
                                return;
                            }
                            // The dialog took the release of this press, and the tab is selected
                            // below, so the press goes no further (TabItem_MouseLeftButtonDown
                            // would leave IsMouseDown set).
                            e.Handled = true;
                        }

                        // isFromRemap is cleared after one use, so the next tab press is checked
                        // for unsaved changes again.
                        isFromRemap = false;
                        // The switch below runs only when the IsMouseDown flag is clear; otherwise
                        // nothing further happens for this press.
                        if (!IsMouseDown)
                        {
                            if (!IsMouseUp)
                            {
                                TabItem tiFirst = tbPluginSubMenu.Items[0] as TabItem;
                                updateTabStyle(tiFirst, false);
                            }
                            updateTabStyle(sti, false);
                            isMouseUp = true;

                            // Window.GetWindow returns null when the control is not part of a
                            // window, so the application's main window is used to find
                            // pluginContent.
                            Window parentWindow = Window.GetWindow(this);
                            if (parentWindow == null)
                            {
                                parentWindow = Application.Current.MainWindow;
                            }

                            // pluginContent's margin is first reset to zero for every tab;
                            // Performance and Calibration then raise the bottom margin to 25 in
                            // their cases below.
                            ContentControl pluginContent = (ContentControl)parentWindow.FindName("pluginContent");
                            Thickness thickness = new Thickness(0, 0, 0, 0);
                            pluginContent.Margin = thickness;
                            // Shared preparation runs before the tab-specific work and receives
                            // the remap answer ("" when there was no prompt).
                            CommonOperationsBeforeOpeningTab(remap);
                            // The tab is chosen by its x:Name, not by its header text, so renaming
                            // a tab in XAML needs a matching change to these case labels.
                            switch (sti.Name)
                            {
                                case "tabCustomize":
                                    tbPluginSubMenu.SelectedItem = tabCustomize;
                                    // bCustomizeTab works as a one-time refresh flag:
                                    // profile-change handling runs on the first open after it is
                                    // set, and the flag is cleared only after that work has
                                    // finished.
                                    if (bCustomizeTab)
                                    {
                                        // Awaiting BeginInvoke queues the work on the UI
                                        // dispatcher and resumes only after it has run, so the
                                        // flag reset and the next queued block follow it in order.
                                        await Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            CustomizeScreenActionOnProfileChanged();                                            
                                        }), new object[] { });
                                        bCustomizeTab = false;
                                    }

                                    await Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            // Focus reset and binding need a selected profile with
                                            // a non-empty ProfileId and at least one button group;
                                            // without them, only UpdateZIndex runs.
                                            if (objMouseVM.SelectedProfile != null && objMouseVM.SelectedProfile.DeviceProfile.ProfileId != Guid.Empty && objMouseVM.SelectedProfile.GetSetButtonGroup.Count > 0)
                                            {
                                                // Unless the last remap prompt was cancelled, focus
                                                // is cleared on every button in every group. ToList
                                                // takes a copy so ForEach can run over each list.
                                                if (!isCancelRemap)
                                                {
                                                    foreach (ButtonGroup buttonGroup in objMouseVM.SelectedProfile.GetSetButtonGroup)
                                                    {
                                                        buttonGroup.ButtonList.ToList().ForEach(c => c.IsFocused = false);
                                                    }
                                                }

                                                // The exact type is compared, so a subclass of
                                                // MouseTopViewControl shown in PluginViewContent
                                                // would not be rebound.
                                                if (PluginViewContent.Content.GetType() == typeof(Ixtelin.Synapse3.Mouse.MouseTopViewControl))
                                                {
                                                    objMouseTopViewControl.AssignmentBinding();
                                                }
                                            }
                                            // UpdateZIndex(null) is outside the profile guard and
                                            // so runs on every switch to Customize.
                                            objMouseTopViewControl.UpdateZIndex(null);
                                        }), new object[] { });
                                    break;
                                case "tabPerformance":
                                    tbPluginSubMenu.SelectedItem = tabPerformance;
                                    if (bPerformanceTab)
                                    {
                                        // The polling rate list and sensitivity stages load only
                                        // while bPerformanceTab is set; the flag is then cleared,
                                        // so later visits reuse the loaded data.
                                        PollingControl.LoadPollingRateList();
                                        objMouseVM.LoadNewMouseSensitivityStage();
                                        bPerformanceTab = false;
                                    }
                                    // Leaving Customize drops the remembered button, so the
                                    // earlier selection is not carried into other tabs.
                                    lastSelectedButtonModel = null;
                                    // Thickness is a struct; changing the local copy has no effect
                                    // until it is assigned back to pluginContent.Margin on the
                                    // next line.
                                    thickness.Bottom = 25;
                                    pluginContent.Margin = thickness;
                                    // Removing the handlers before adding them leaves exactly one
                                    // subscription each. Without the removal, every visit to this
                                    // tab would add another handler, and each dropdown event would
                                    // call ReloadProfiles or ResetProfile several times.
                                    profileDropdownPerformance.ReloadProfiles -= ReloadProfiles;
                                    profileDropdownPerformance.ResetProfile -= ResetProfile;
                                    profileDropdownPerformance.ReloadProfiles += ReloadProfiles;
                                    profileDropdownPerformance.ResetProfile += ResetProfile;
                                    break;
                                case "tabCalibration":
                                    tbPluginSubMenu.SelectedItem = tabCalibration;
                                    lastSelectedButtonModel = null;
                                    thickness.Bottom = 25;
                                    pluginContent.Margin = thickness;
                                    break;
                                // A tab name not listed above gets only the shared steps: margin
                                // reset, common operations and the product-cover adjustment.
                                default:                                    
                                    break;
                            }

                            // Outside Customize, the bottom product cover margin is set to zero.
                            // In Customize, the product name is positioned from whether the button
                            // list and the action panel are visible.
                            if (sti.Name != "tabCustomize")
                            {
                                UtilityFunctions.FindElementByName<Grid>(Application.Current.MainWindow, "bottomProductCover").Margin = new Thickness(0, 0, 0, 0);
                            }
                            else
                            {
                                UtilityFunctions.UpdateProductNamePosition(((MouseVM)this.DataContext).GetMouse.IsButtonListVisible, ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible);
                            }
                        }
                        else
                        {
                            // The press is left unhandled and the selection is forced to the
                            // SubMenuItemIndex of the current navigation-history entry. If no
                            // entry is marked current, FirstOrDefault gives null and the catch
                            // logs the exception.
                            e.Handled = false;
                            tbPluginSubMenu.SelectedIndex = UserNavigationHistory.GetInstance().UserNavigation.Where(p => p.IsCurrent.Equals(true)).FirstOrDefault().SubMenuItemIndex;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine +
                    "Exception: " + Environment.NewLine + ex.ToString());
            }
        }

        /// <summary>
        /// To get content inside the Tab
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <param name="tab"></param>
        /// <returns></returns>
        private T GetControl<T>(string name, TabItem tab)
        {
            // Returns a named element from the tab's content template, but only while that tab is
            // the one shown. In every other case it returns a newly created T.
            try
            {
                // PART_SelectedContentHost is the ContentPresenter in the TabControl template that
                // shows the selected tab's content. A matching ContentTemplate is taken to mean
                // this tab is the one shown.
                var cp = tbPluginSubMenu.Template.FindName("PART_SelectedContentHost", tbPluginSubMenu) as ContentPresenter;
                if (cp != null && cp.ContentTemplate == tab.ContentTemplate)
                {
                    // ApplyTemplate makes sure the template's elements exist before FindName looks
                    // them up by name in the presenter's template.
                    cp.ApplyTemplate();
                    return (T)cp.ContentTemplate.FindName(name, cp);
                }
            }
            catch (Exception ex)
            {
                RzLogger.WriteLogs("GabbieUI: Error in ShowChromaStudioWidget" + ex);
            }
            // This fallback is also reached when the cast to T fails. Activator.CreateInstance<T>
            // needs a parameterless constructor, so callers get a new detached object rather than
            // null.
            return Activator.CreateInstance<T>();
        }

        /// <summary>
        ///  Update History when Enter SubMenu
        /// </summary>
        private void UpdatePluginHistory()
        {
            try
            {
                TabItem sti = tbPluginSubMenu.SelectedItem as TabItem;
                // The dropdown tab item is never written to navigation history; every other
                // selected tab adds one entry.
                if (sti.Name != Constants.IXTELIN_PLUGINS_SUBMENU_DROPDOWN_TABITEM_NAME)
                {
                    UserNavigationModel objUserNavigationModel = new UserNavigationModel();
                    KeyValuePair<string, int> objKeyValue = new KeyValuePair<string, int>();
                    // The plugin whose dictionary value is 1 is taken as the current menu. If none
                    // has value 1, the default pair is used and MenuItem becomes null.
                    objKeyValue = UtilityFunctions.pluginListDictionary.Where(p => p.Value == 1).FirstOrDefault();
                    objUserNavigationModel.MenuItem = objKeyValue.Key;
                    objUserNavigationModel.SubMenuItem = sti.Header.ToString();
                    objUserNavigationModel.SubMenuItemIndex = tbPluginSubMenu.SelectedIndex;
                    objUserNavigationModel.IsCurrent = true;
                    objUserNavigationModel.DeviceName = PluginModelObject.Name;
                    // IsHistoryUpdate is cleared before the entry is traced.
                    objUserNavigationHistory.IsHistoryUpdate = false;
                    objUserNavigationModel.DeviceInfo = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                    // IsBackForward is passed through and then reset to -1, so a value set for one
                    // navigation applies only to the entry recorded for it.
                    UtilityFunctions.TraceAndUpdateUserNavigationHistory(objUserNavigationModel, IsBackForward);
                    IsBackForward = -1;
                }
            }
            catch (Exception ex)
            {
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine +
                     "Exception: " + Environment.NewLine + ex.ToString());
            }
        }



        private void updateTabStyle(TabItem ti, bool IsFirstTab)
        {
        }

        /// <summary>
        /// Check whether the current mapping is changed or not
        /// </summary>
        /// <returns>Return true if changed</returns>
        private bool ObjMouseTopViewControl_CheckDirtyChanges()
        {
            // Dirty check used by the top-view control: it returns the helper's comparison of the
            // current assignment model against the saved original.
            if (ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(getSetObjIBaseModel, oldButtonActionBaseModel))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// On mouse up of the tabitem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A release counts only after TabItem_MouseLeftButtonDown has set isMouseDown; a
            // release without a matching press here is ignored.
            if (isMouseDown)
            {
                // With unsaved changes the release never selects the tab. Cancel clears both press
                // flags and moves selection to the first tab. Any other answer returns with
                // isMouseDown still set.
                if (ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(getSetObjIBaseModel, oldButtonActionBaseModel))
                {
                    if (ShowSaveRemappedWindow() == "Cancel")
                    {
                        isMouseDown = false;
                        isMouseUp = true;
                        TabItem tiFirst = tbPluginSubMenu.Items[0] as TabItem;
                        tiFirst.IsSelected = true;
                    }
                    e.Handled = false;
                    return;
                }
                else if (sender is TabItem)
                {
                    // Clearing the press flags, restoring the label dimmed on press, and selecting
                    // the sender complete the press-release pair.
                    isMouseDown = false;
                    isMouseUp = true;
                    // The tab's Header must be a Label, otherwise the cast throws.
                    Label lbl = ((Label)((TabItem)sender).Header);
                    lbl.Opacity = 1;
                    updateTabStyle(sender as TabItem, false);
                    ((TabItem)sender).IsSelected = true;
                    tbPluginSubMenu.SelectedItem = (TabItem)sender;
                }
                else if (sender is Label)
                {
                    ((Label)(sender)).Opacity = 1;
                }
            }
        }

        /// <summary>
        /// On mouse down of the tabitem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The sender and the selected tab's header must both be Labels. The pressed label is
            // found by name in tbPluginSubMenu's name scope and dimmed to 0.5 opacity, unless it
            // belongs to the tab already selected.
            isMouseDown = true;
            TabItem tiSelectedItem = tbPluginSubMenu.SelectedItem as TabItem;
            Label lbSelectedItem = ((Label)tiSelectedItem.Header);
            Label lblSender = ((Label)sender);

            // Labels are matched by Name, so each header label needs a unique, non-empty name for
            // this and the hover handlers to work.
            if (lblSender.Name.ToString() != lbSelectedItem.Name.ToString())
            {
                Control obj = (Control)tbPluginSubMenu.FindName(lblSender.Name.ToString());
                if (obj != null)
                {
                    obj.Opacity = 0.5;
                }
            }
        }
        /// <summary>
        /// On mouse hover on the tab item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering turns any header label white, including the selected one. MouseLeave
            // reverses this only for labels that are not selected.
            Label lblSender = ((Label)sender);
            Control obj = (Control)tbPluginSubMenu.FindName(lblSender.Name.ToString());
            if (obj != null)
            {
                obj.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
            }
        }
        /// <summary>
        /// On mouse leave from the tabitem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_MouseLeave(object sender, MouseEventArgs e)
        {
            // Labels that are not selected get the dimmed foreground back from the ARGB string,
            // and their opacity returns to 1 in case a press had dimmed them. The selected tab
            // keeps its white text.
            TabItem tiSelectedItem = tbPluginSubMenu.SelectedItem as TabItem;
            Label lbSelectedItem = ((Label)tiSelectedItem.Header);
            Label lblSender = ((Label)sender);
            if (lblSender.Name.ToString() != lbSelectedItem.Name.ToString())
            {
                Control obj = (Control)tbPluginSubMenu.FindName(lblSender.Name.ToString());
                if (obj != null)
                {
                    obj.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#4CFFFFFF"));
                    obj.Opacity = 1;
                }
            }
        }

        /// <summary> 
        /// LoadValue. 
        /// </summary> 
        private void LoadValue()
        {
        }

        private void btnLeftMenuShow_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the button list panel. The flag is flipped first, so ShowHideButtonMapping
            // receives the new state of both panels along with the direction.
            if (((MouseVM)this.DataContext).GetMouse.IsButtonListVisible == false)
            {
                ((MouseVM)this.DataContext).GetMouse.IsButtonListVisible = true;
                UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, true, ((MouseVM)this.DataContext).GetMouse.IsButtonListVisible, ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible, null, 227);
            }
            else
            {
                ((MouseVM)this.DataContext).GetMouse.IsButtonListVisible = false;
                UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, false, ((MouseVM)this.DataContext).GetMouse.IsButtonListVisible, ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible, null, 227);
            }
        }

        /// <summary>
        /// To check when button assignment is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // With unsaved changes, the press only shows the save dialog. The clicked button is
            // not selected, whatever the answer.
            if (ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(getSetObjIBaseModel, oldButtonActionBaseModel))
            {
                ShowSaveRemappedWindow();
            }
            else
            {
                ButtonAssignmentFunctions.SelectedItem = null;
                // The sender must be a ListBoxItem whose DataContext is a ButtonModel; `as`-style
                // null is not possible here because a direct cast is used.
                ButtonModel objButtonModel = (ButtonModel)(((System.Windows.Controls.ListBoxItem)(sender)).DataContext);
                if (objButtonModel != null)
                {
                    // The chosen button's key is stored in the application-wide settings. Focus is
                    // then cleared on every button in every group and set only on this one, so at
                    // most one button is focused.
                    ApplicationSetting.GetApplicationSettingInstance().ButtonAction = objButtonModel.ButtonKey;
                    foreach (ButtonGroup buttonGroup in objMouseVM.SelectedProfile.GetSetButtonGroup)
                    {
                        buttonGroup.ButtonList.ToList().ForEach(c => c.IsFocused = false);
                    }
                    objButtonModel.IsFocused = true;
                    lastSelectedButtonModel = objButtonModel;
                    string head = objMouseVM.SelectedProfile.GetSetButtonGroup.Where(a => a.ButtonList.Contains(objButtonModel)).Select(a => a.GroupName).FirstOrDefault().ToString();
                    // The button's group name, with its spaces removed, is compared with the name
                    // of the Top_View enum member; a match shows the top-view control and marks
                    // top view active on the profile.
                    if (head.Replace(" ", string.Empty) == UtilityFunctions.MambaDeviceView.Top_View.ToString())
                    {
                        PluginViewContent.Content = objMouseTopViewControl;
                        objMouseTopViewControl.AssignmentBinding();
                        ((MouseVM)this.DataContext).GetMouse.SelectedProfile.IsTopViewActive = true;
                    }
                    ButtonAssignmentFunctions.ItemsSource = objButtonModel.FunctionList;

                    string assignmentType = "";
                    // && binds tighter than ||, so this reads as: assignment is Mouse, OR
                    // (assignment is Turbo AND the button is not mapped). Either way the Default
                    // function is marked selected instead of the stored one.
                    if ((objButtonModel.Assignment == Application.Current.TryFindResource("assignmentTypeMouse").ToString().ToUpper()) || objButtonModel.Assignment == AssignmentType.TURBO.GetLocalizedValue() && !objButtonModel.IsMapped)
                        assignmentType = Application.Current.TryFindResource("Function_DEFAULT").ToString().ToUpper();
                    else
                        assignmentType = objButtonModel.Assignment;
                    // Exactly the functions whose name equals assignmentType are selected and all
                    // others cleared. If no name matches, nothing stays selected.
                    foreach (AssignmentFunctions afAssignmentData in objButtonModel.FunctionList)
                    {
                        if (afAssignmentData.FunctionName == assignmentType)
                        {
                            afAssignmentData.IsSelected = true;
                        }
                        else
                        {
                            afAssignmentData.IsSelected = false;
                        }
                    }
                }

                // When the button's value equals the LeftClick entry (spaces ignored) and
                // CanAssignLeftClick returns false, the assignment panel is hidden. First() throws
                // if OthersDictionary has no "LeftClick" key.
                if (objButtonModel.AssignmentValue.Replace(" ", "") == ApplicationSetting.GetApplicationSettingInstance().OthersDictionary.Where(x => x.Key == "LeftClick").First().Value.Replace(" ", "") && CanAssignLeftClick() == false)
                {
                    if (((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible == true)
                    {
                        ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible = false;
                        UtilityFunctions.ShowHideButtonMapping(pnlButtonAssignments, false, ((MouseVM)this.DataContext).GetMouse.IsButtonListVisible, ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible, null, 227);
                    }
                }
                else
                {
                    // In every other case the assignment panel is shown if it was hidden, and the
                    // stored assignment is sent to DisplayUI.
                    if (((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible == false)
                    {
                        ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible = true;
                        UtilityFunctions.ShowHideButtonMapping(pnlButtonAssignments, true, ((MouseVM)this.DataContext).GetMouse.IsButtonListVisible, ((MouseVM)this.DataContext).GetMouse.IsButtonActionVisible, null, 227);
                    }

                    // Without a ButtonAssignmentModel, the raw assignment type and value go
                    // straight to DisplayUI.
                    if (objButtonModel.ButtonAssignmentModel != null)
                    {
                        // The on-the-fly sensitivity panel is shown only for a SensitivityModel
                        // whose value is the localized on-the-fly text; it is collapsed for every
                        // other button.
                        if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(SensitivityModel) && (objButtonModel.AssignmentValue == (SensitivityAssignmentType.OntheFlySensitivity.GetLocalizedValue())))
                        {
                            onthefly.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            onthefly.Visibility = Visibility.Collapsed;
                        }
                        // Public sensitivity is sent as "value|XYEnabled|X|Y"; for example, XY off
                        // with X and Y at 800 gives "<value>|False|800|800".
                        if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(SensitivityModel) && (objButtonModel.AssignmentValue.ToUpper() == (SensitivityAssignmentType.Public.GetLocalizedValue().ToUpper())))
                        {
                            string sensitivityValue = objButtonModel.AssignmentValue;
                            sensitivityValue = sensitivityValue + "|" + ((SensitivityModel)objButtonModel.ButtonAssignmentModel).Stage.IsXYSensitivityEnabled.ToString();
                            sensitivityValue = sensitivityValue + "|" + ((SensitivityModel)objButtonModel.ButtonAssignmentModel).Stage.XValue.ToString();
                            sensitivityValue = sensitivityValue + "|" + ((SensitivityModel)objButtonModel.ButtonAssignmentModel).Stage.YValue.ToString();
                            DisplayUI(objButtonModel.Assignment, sensitivityValue);
                        }
                        else if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(MacrosConfigrationModel))
                        {
                            // Macro assignments are sent as "value|playback id|playback
                            // option|repeat count".
                            string macroValue = objButtonModel.AssignmentValue;
                            macroValue = macroValue + "" + "|" + ((MacrosConfigrationModel)objButtonModel.ButtonAssignmentModel).SelectedPlybackOption.Id;
                            macroValue = macroValue + "" + "|" + ((MacrosConfigrationModel)objButtonModel.ButtonAssignmentModel).SelectedPlybackOption.Option;
                            macroValue = macroValue + "" + "|" + ((MacrosConfigrationModel)objButtonModel.ButtonAssignmentModel).RepeatCount.ToString();
                            DisplayUI(objButtonModel.Assignment, macroValue);
                        }
                        else if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(SwitchProfileModel))
                        {
                            // The switch-profile string is built by SwitchProfileHelper rather
                            // than here.
                            string switchProfileValue = SwitchProfileHelper.GetAssignmentFromSwitchProfileButtonModel(objButtonModel);
                            DisplayUI(objButtonModel.Assignment, switchProfileValue);
                        }
                        else if (objButtonModel.ButtonAssignmentModel.GetType() == typeof(InterdeviceModel))
                        {
                            // Inter-device values start as "ProductID|EditionID|option", and the
                            // selected option decides what is appended after that.
                            string interdeviceValue = ((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedDevice.Device.Product_ID.ToString();

                            interdeviceValue = interdeviceValue + "|" + ((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedDevice.Device.Edition_ID.ToString();

                            interdeviceValue = interdeviceValue + "|" + ((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedOption.Option;

                            // For the sensitivity option the assignment value is appended. For
                            // Public sensitivity the XY flag and the X and Y values follow, in the
                            // same order as the single-device case.
                            if (((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                            {

                                interdeviceValue = interdeviceValue + "|" + objButtonModel.AssignmentValue;

                                if (objButtonModel.AssignmentValue.ToUpper() == (SensitivityAssignmentType.Public.GetLocalizedValue().ToUpper()))
                                {
                                    interdeviceValue = interdeviceValue + "|" + ((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).ObjSensitivityModel.Stage.IsXYSensitivityEnabled.ToString();
                                    interdeviceValue = interdeviceValue + "|" + ((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).ObjSensitivityModel.Stage.XValue.ToString();
                                    interdeviceValue = interdeviceValue + "|" + ((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).ObjSensitivityModel.Stage.YValue.ToString();
                                }
                            }
                            else if (((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString())
                            {
                                // The four key-map navigation actions append "|KEYMAPNAVIGATION|"
                                // plus the value. Switch-key-map appends the key-map profile id,
                                // and the lighting Guid only when one is set and not Guid.Empty.
                                // Any other action appends nothing.
                                switch (((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedProfileAction)
                                {
                                    case InterDevice_ProfileNavigationAssignment.MAP_KEY_NAVIGATION_BACKWARD:
                                    case InterDevice_ProfileNavigationAssignment.MAP_KEY_NAVIGATION_CYCLE:
                                    case InterDevice_ProfileNavigationAssignment.MAP_KEY_NAVIGATION_FLYOUT:
                                    case InterDevice_ProfileNavigationAssignment.MAP_KEY_NAVIGATION_FORWARD:
                                        interdeviceValue = interdeviceValue + "|KEYMAPNAVIGATION|" + objButtonModel.AssignmentValue;
                                        break;

                                    case InterDevice_ProfileNavigationAssignment.MAP_KEY_SWITCHKEYMAP:
                                        if (((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedLightPac != null && ((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedLightPac.Guid != Guid.Empty)
                                        {
                                            interdeviceValue = interdeviceValue + "|SWITCHKEYMAP|" + ((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedKeyMappingProfile.Id + "|" + ((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedLightPac.Guid;
                                        }
                                        else
                                        {
                                            interdeviceValue = interdeviceValue + "|SWITCHKEYMAP|" + ((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedKeyMappingProfile.Id;
                                        }
                                        break;
                                }
                            }
                            else if (((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString())
                            {
                                // Same pattern for profiles: navigation actions append
                                // "|PROFILENAVIGATION|" plus the value, and switch-profile appends
                                // the ProfileId, plus the lighting Guid when one is set and not
                                // empty.
                                switch (((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedProfileAction)
                                {
                                    case InterDevice_ProfileNavigationAssignment.MAP_PROFILE_NAVIGATION_BACKWARD:
                                    case InterDevice_ProfileNavigationAssignment.MAP_PROFILE_NAVIGATION_CYCLE:
                                    case InterDevice_ProfileNavigationAssignment.MAP_PROFILE_NAVIGATION_FLYOUT:
                                    case InterDevice_ProfileNavigationAssignment.MAP_PROFILE_NAVIGATION_FORWARD:
                                        interdeviceValue = interdeviceValue + "|PROFILENAVIGATION|" + objButtonModel.AssignmentValue;
                                        break;

                                    case InterDevice_ProfileNavigationAssignment.MAP_PROFILE_SWITCHPROFILE:
                                        if (((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedLightPac != null && ((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedLightPac.Guid != Guid.Empty)
                                        {
                                            interdeviceValue = interdeviceValue + "|SWITCHPROFILE|" +
                                                                        ((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedProfile.ProfileId + "|" + ((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedLightPac.Guid;
                                        }
                                        else
                                        {
                                            interdeviceValue = interdeviceValue + "|SWITCHPROFILE|" + ((InterdeviceModel)(objButtonModel.ButtonAssignmentModel)).SelectedProfile.ProfileId;
                                        }
                                        break;
                                }
                            }
                            DisplayUI(objButtonModel.Assignment, interdeviceValue);
                        }
                        else if ((objButtonModel.Assignment == AssignmentType.TURBO.GetLocalizedValue()) && !objButtonModel.IsMapped)
                        {
                            // An unmapped Turbo button is presented under the Mouse assignment
                            // type, which matches the Default function selected for it above.
                            DisplayUI(Application.Current.TryFindResource("assignmentTypeMouse").ToString().ToUpper(), objButtonModel.AssignmentValue);
                        }
                        else
                            DisplayUI(objButtonModel.Assignment, objButtonModel.AssignmentValue);
                    }
                    else
                        DisplayUI(objButtonModel.Assignment, objButtonModel.AssignmentValue);
                }
            }
        }
    }
}
