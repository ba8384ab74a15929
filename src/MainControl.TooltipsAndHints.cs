/*
 * This part of MainControl handles small UI chores: help and error tooltips that open on hover or
 * click, first-load hint popups that are dismissed on click, storyboards that follow the
 * visibility of animation grids, and macro playback options that follow the macro type. The
 * tooltip handlers share one pattern: MouseEnter and PreviewMouseUp open the popup anchored to its
 * icon, and MouseLeave closes it. Each first-load dismissal clears its flag on the shared
 * ApplicationSetting singleton and then calls UtilityFunctions.UpdateSetting. The remaining
 * handlers switch to the macro tab, resize grids, block the R key, and pick which on-board memory
 * message to show.
 */
using Contract.Common;
using Contract.KeymappingsLib;
using Contract.MacroLib;
using Contract.MappingsLib;
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.DynamicTabMenuControl;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;


namespace Ixtelin.Mouse.UI {
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro {

        /// <summary>
        /// Adds or removes the playback option with Id 4 to match the macro's type. A null macro
        /// leaves the options untouched.
        /// </summary>
        private void UpdateMacroPlaybackSettings(Macro objMacro, ObservableCollection<PlaybackOption> options)
        {
            if (objMacro != null)
            {
                if (objMacro.Type == MacroType.Extended)
                {
                    // Extended macros get one extra "Play_Sequence" option with Id 4; this guard
                    // keeps repeated calls from adding it twice, whatever language its text is in.
                    if (options.Where(t => t.Id == 4).Count() > 0)
                        return;

                    // The culture must equal "en-US" exactly, so a culture such as "en-GB" takes
                    // its text from OthersDictionary. First() throws InvalidOperationException if
                    // the chosen dictionary has no "Play_Sequence" key.
                    if (ApplicationSetting.GetApplicationSettingInstance().CurrentCulture == "en-US")
                    {
                        options.Add(new PlaybackOption()
                        {
                            Option = ApplicationSetting.GetApplicationSettingInstance().EnglishDictionary.Where
                                        (x => x.Key == "Play_Sequence").First().Value,
                            Id = 4
                        });
                    }
                    else
                    {
                        options.Add(new PlaybackOption()
                        {
                            Option = ApplicationSetting.GetApplicationSettingInstance().OthersDictionary.Where
                                        (x => x.Key == "Play_Sequence").First().Value,
                            Id = 4
                        });
                    }

                }
                else
                {
                    // For non-extended macros, only the first option with Id 4 is removed. The
                    // guard above keeps the add path from ever adding a second one.
                    if (options.Where(p => p.Id == 4).FirstOrDefault() != null)
                    {
                        options.Remove(options.Where(p => p.Id == 4).FirstOrDefault());
                    }
                }
            }
        }

        #region Mouse ToolTip event handlers

        /// <summary>
        /// Hovering opens the help tooltip to the right of helpBtn. It stays open until MouseLeave,
        /// because nothing here closes it on a timer.
        /// </summary>
        private void helpBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            HelpBtnTooltip.IsOpen = true;
            HelpBtnTooltip.PlacementTarget = helpBtn;
            HelpBtnTooltip.Placement = PlacementMode.Right;

        }

        private void helpBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            HelpBtnTooltip.IsOpen = false;
        }

        /// <summary>
        /// Repeats the MouseEnter steps so that a click reopens the tooltip while the pointer is
        /// still over the button.
        /// </summary>
        private void helpBtn_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {

            HelpBtnTooltip.IsOpen = true;
            HelpBtnTooltip.PlacementTarget = helpBtn;
            HelpBtnTooltip.Placement = PlacementMode.Right;


        }

        /// <summary>
        /// The on-board memory help icon follows the same open/close pattern as helpBtn.
        /// </summary>
        private void on_board_mem_helpBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            on_board_mem_helpBtnTooltip.IsOpen = false;
        }

        private void on_board_mem_helpBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            on_board_mem_helpBtnTooltip.IsOpen = true;
            on_board_mem_helpBtnTooltip.PlacementTarget = on_board_mem_helpBtn;
            on_board_mem_helpBtnTooltip.Placement = PlacementMode.Right;
        }

        private void on_board_mem_helpBtn_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            on_board_mem_helpBtnTooltip.IsOpen = true;
            on_board_mem_helpBtnTooltip.PlacementTarget = on_board_mem_helpBtn;
            on_board_mem_helpBtnTooltip.Placement = PlacementMode.Right;
        }
        /// <summary>
        /// Clicking the hybrid storage hint hides both the popup and its animation grid. It then
        /// clears IsHybridStorageFirstLoad and calls UpdateSetting.
        /// </summary>
        private void popUpHybridStorage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            popUpHybridStorage.Visibility = Visibility.Hidden;
            animationHybridStorage.Visibility = Visibility.Hidden;
            ApplicationSetting.GetApplicationSettingInstance().IsHybridStorageFirstLoad = false;
            UtilityFunctions.UpdateSetting();
        }

        /// <summary>
        /// Does the same for the Hypershift hint, using the IsHypershiftFirstLoad flag.
        /// </summary>
        private void popUpIxtelinHypershift_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            popUpIxtelinHypershift.Visibility = Visibility.Hidden;
            animationIxtelinHypershift.Visibility = Visibility.Hidden;
            ApplicationSetting.GetApplicationSettingInstance().IsHypershiftFirstLoad = false;
            UtilityFunctions.UpdateSetting();
        }

        private void onBoardMemPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Acts only while the hint is visible, so ordinary clicks on the panel do not call
            // UpdateSetting again. Collapsed, unlike Hidden, also frees the popup's layout space.
            if (popUpFirstLoad.Visibility == Visibility.Visible)
            {
                popUpFirstLoad.Visibility = Visibility.Collapsed;
                animationOnBoard.Visibility = Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }
        }

        /// <summary>
        /// Clicking the hint itself dismisses it unconditionally, with the same steps as the panel
        /// click.
        /// </summary>
        private void popUpFirstLoad_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            {
                popUpFirstLoad.Visibility = Visibility.Collapsed;
                animationOnBoard.Visibility = Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }
        }
        #endregion

        /// <summary>
        /// The customize-tab error tooltip opens below its icon rather than to the right.
        /// </summary>
        private void customizeTabErrorIcon_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            customizeTabErrorIconToolTip.IsOpen = true;
            customizeTabErrorIconToolTip.PlacementTarget = customizeTabErrorIcon;
            customizeTabErrorIconToolTip.Placement = PlacementMode.Bottom;
        }

        private void customizeTabErrorIcon_MouseEnter(object sender, MouseEventArgs e)
        {
            customizeTabErrorIconToolTip.IsOpen = true;
            customizeTabErrorIconToolTip.PlacementTarget = customizeTabErrorIcon;
            customizeTabErrorIconToolTip.Placement = PlacementMode.Bottom;
        }

        private void customizeTabErrorIcon_MouseLeave(object sender, MouseEventArgs e)
        {
            customizeTabErrorIconToolTip.IsOpen = false;
        }
        #region Event Handlers

        private void expanderIconBottom_Click(object sender, RoutedEventArgs e)
        {
            SetComponentsVisibility();
        }

        /// <summary>
        /// Starts the Windows Character Map. Any exception from Process.Start is logged together
        /// with the current device's name instead of being rethrown.
        /// </summary>
        private void launchCharacterMap_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("charmap.exe");
            }
            catch (Exception ex)
            {
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine
                 + "Exception: " + Environment.NewLine + ex.ToString());
            }
        }

        /// <summary>
        /// Replaces objKeyMappingList with the given mappings.
        /// </summary>
        public void SetMappings(Mappings mappings)
        {
            objKeyMappingList = mappings;
        }

        #endregion Event Handlers

        /// <summary>
        /// Drives a storyboard resource named after the grid. For example, a grid named
        /// "animationOnBoard" looks up "animationOnBoardStoryboard". It returns without doing
        /// anything if the grid is unnamed or the resource is missing.
        /// </summary>
        private void animationIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Grid objGrid = sender as Grid;

            if (string.IsNullOrEmpty(objGrid?.Name))
            {
                return;
            }

            // This direct cast throws if a resource with that key exists but is not a
            // BeginStoryboard.
            BeginStoryboard objBeginStoryboard = (BeginStoryboard)TryFindResource(objGrid.Name + "Storyboard");

            if (objBeginStoryboard == null)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                // Begin is called with isControllable set to true, which WPF requires for the
                // later Stop call on the same element to take effect.
                objBeginStoryboard.Storyboard.Begin(sender as FrameworkElement, true);
                return;
            }
            objBeginStoryboard.Storyboard.Stop(sender as FrameworkElement);
        }

        private void configureMacros_Click(object sender, RoutedEventArgs e)
        {
            // Finds "MainTabMenu" in the parent window and switches its current plugin to the
            // macro module. The tab name is the upper-cased resource string.
            TabMenu menu = (TabMenu)Window.GetWindow(this).FindName("MainTabMenu");
            (menu.DataContext as TabMenuVM).CurentPlugin =
                 new PluginModel
                 {
                     Name = Application.Current.TryFindResource(Constants.IXTELIN_MACRO_MODULE).ToString().ToUpper(),
                     PluginCode = Constants.IXTELIN_MACRO_MODULE,
                     Type = UtilityFunctions.pluginListDictionary.Where(p => p.Value == (int)PluginEngine.Enums.PluginType.Macro).Select(p => p.Key).FirstOrDefault()
                 };

        }
        /// <summary>
        /// Marks the R key as handled unless the website box in LaunchProgram or the text box in
        /// TextFunction has focus, so R can still be typed there.
        /// </summary>
        private void pnlButtonAssignments_KeyDown(object sender, KeyEventArgs e)
        {
            // The exact type comparison means subclasses of LaunchProgram or TextFunction do not
            // get this exemption.
            if (ButtonAssignmentContent?.Content?.GetType() == typeof(LaunchProgram))
            {
                if (((LaunchProgram)ButtonAssignmentContent.Content).IsWebsiteBoxFocused())
                    return;
            }
            else if (ButtonAssignmentContent?.Content?.GetType() == typeof(TextFunction))
            {
                if (((TextFunction)ButtonAssignmentContent.Content).IsTextBoxFocused())
                    return;
            }

            if (e.Key == Key.R)
            {
                e.Handled = true;
            }
        }

        private void MainPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {

            // For example, a MainPanel ActualHeight of 800 gives TabMainGrid a height of 752.
            TabMainGrid.Height = MainPanel.ActualHeight - 48; //this value need to be modified if any change in height of top bar.


        }

        /// <summary>
        /// As a preview handler, this runs before child controls see the click, so clicking
        /// anywhere in the stack ends profile name editing first.
        /// </summary>
        private void MainStack_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (custProfile.IsEditProfileInFocus())
            {
                custProfile.LostProfileEditFocus();
            }
        }

        private void mainStack_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Both minimum widths are kept 10 less than the stack width. For example, a width of
            // 400 gives 390.
            spProfileBattery.MinWidth = grdProfileBattery.MinWidth = mainStack.ActualWidth - 10;
        }

        private void ShowOnBoardMemoryProfileMessage(InterDevice_ProfileNavigationAssignment selectedProfileAction)
        {
            // The four profile-navigation actions show CanSwitchOnBoardMemoryProfiles with the
            // unsupported message and hide InvalidOBMFunctionMsg.
            switch (selectedProfileAction)
            {
                case InterDevice_ProfileNavigationAssignment.CYCLEUP:
                case InterDevice_ProfileNavigationAssignment.CYCLEDOWN:
                case InterDevice_ProfileNavigationAssignment.DPIPRESS:
                case InterDevice_ProfileNavigationAssignment.SWITCHPROFILES:
                    CanSwitchOnBoardMemoryProfiles.Tag = CanSwitchProfilesMessage.OnBoardMemoryUnsupported;
                    CanSwitchOnBoardMemoryProfiles.Visibility = Visibility.Visible;
                    InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
                    break;
                // Any other action sets the remap tag but collapses that panel and shows
                // InvalidOBMFunctionMsg instead.
                default:
                    CanSwitchOnBoardMemoryProfiles.Tag = CanSwitchProfilesMessage.OnBoardMemoryUnSupportedRemap;
                    CanSwitchOnBoardMemoryProfiles.Visibility = Visibility.Collapsed;
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                    break;
            }
        }
    }
}
