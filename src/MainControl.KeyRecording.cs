/*
 * Records a keyboard key or key combination for a button assignment from global hook events, and
 * also handles profile reloading, external profile changes and the macros panel's expand and
 * collapse animation. Key-down stores the raw scan code, virtual key and modifier in fields,
 * builds a display name from held modifiers plus the key name, and starts a 70 ms timer on the
 * first press. Either the timer's elapse, marshalled to the UI thread, or key-up writes the
 * recorded text into the keyboard function's txtKeyCode TextBlock and text box, enables
 * Cancel/Save, and stops the timer. Both hook handlers act only while this process owns the
 * foreground window.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Contract.Common;
using Contract.MappingsLib;
using Gma.System.MouseKeyHook;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;
using Timer = System.Timers.Timer;
using Application = System.Windows.Application;
using UserControl = System.Windows.Controls.UserControl;

namespace Ixtelin.Mouse.UI
{
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region "Event Handler"
        /// <summary>
        /// Returns true, telling the caller to skip its profile-controller call, only when the
        /// assignment differs from the saved old model and the user answers "Cancel" to the save
        /// prompt; no change, or any other answer, returns false.
        /// </summary>
        private bool CustProfile_InvokeProfileActions()
        {
            bool CancelProfileControllerCall = false;

            if (ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(getSetObjIBaseModel, oldButtonActionBaseModel))
            {
                if (ShowSaveRemappedWindow() == "Cancel")
                {
                    CancelProfileControllerCall = true;
                }
            }
            return CancelProfileControllerCall;
        }



        /// <summary>
        /// Does nothing in basic mode; otherwise it fetches the current device's profiles, wraps
        /// any not already wrapped, and rebuilds the bound list.
        /// </summary>
        private void ReloadProfiles()
        {
            if (!ApplicationSetting.GetApplicationSettingInstance().IsBasicMode)
            {
                objProfileList = objProfileControllerClient.GetProfilesByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
                // Except compares with Profile's default equality, so profiles already present in
                // the view model's list are skipped and no duplicate wrappers are added.
                foreach (Profile objItem in objProfileList.Except(objMouseVM.GetProfileList.Select(x => x.DeviceProfile)).ToList())
                {
                    MouseProfile objMouseProfile = new MouseProfile
                    {
                        DeviceProfile = objItem,
                        ProfileNameLocal = objItem.Name,
                    };
                    objMouseVM.GetMouse.GetProfileList.Add(objMouseProfile);
                }

                // Assigning a new ObservableCollection, rather than sorting in place, hands the
                // binding a list ordered by ProfileNameLocal.
                objMouseVM.GetProfileList = new ObservableCollection<MouseProfile>(objMouseVM.GetMouse.GetProfileList.OrderBy(o => o.ProfileNameLocal));
            }

        }

        private void macrosGridHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SetComponentsVisibility();
        }

        /// <summary>
        /// The bottom expander icon's visibility is the toggle state. Expanding shows the panel at
        /// once and animates height 0 to 210 over 0.5 s; collapsing animates 210 to 0 and hides the
        /// panel only when the animation finishes, so content stays visible while shrinking.
        /// </summary>
        private void SetComponentsVisibility()
        {
            if (expanderIconBottom.Visibility == Visibility.Collapsed)
            {
                this.expanderIconBottom.Visibility = Visibility.Visible;
                this.expanderIconTop.Visibility = Visibility.Collapsed;
                this.macrosListPanel.Visibility = Visibility.Visible;
                DoubleAnimation myDoubleAnimation = new DoubleAnimation();
                myDoubleAnimation.BeginTime = TimeSpan.FromSeconds(0);
                myDoubleAnimation.Duration = TimeSpan.FromSeconds(0.5);
                myDoubleAnimation.From = 0;
                myDoubleAnimation.To = 210;
                var myEase = new ElasticEase
                {
                    EasingMode = EasingMode.EaseOut,
                    Oscillations = 0,
                    Springiness = 3
                };
                myDoubleAnimation.EasingFunction = myEase;
                macrosListPanel.BeginAnimation(FrameworkElement.HeightProperty, myDoubleAnimation);
            }
            else
            {
                this.expanderIconTop.Visibility = Visibility.Visible;
                this.expanderIconBottom.Visibility = Visibility.Collapsed;
                DoubleAnimation myDoubleAnimation = new DoubleAnimation();
                myDoubleAnimation.BeginTime = TimeSpan.FromSeconds(0);
                myDoubleAnimation.Duration = TimeSpan.FromSeconds(0.5);
                myDoubleAnimation.From = 210;
                myDoubleAnimation.To = 0;
                var myEase = new ElasticEase
                {
                    EasingMode = EasingMode.EaseOut,
                    Oscillations = 0,
                    Springiness = 3
                };
                myDoubleAnimation.EasingFunction = myEase;
                // Only the collapse animation gets this handler, and each collapse builds a new
                // animation object, so handlers do not pile up on one instance.
                myDoubleAnimation.Completed += ObjAnimation_Completed;
                macrosListPanel.BeginAnimation(FrameworkElement.HeightProperty, myDoubleAnimation);
            }
        }

        private void ObjAnimation_Completed(object sender, EventArgs e)
        {
            macrosListPanel.Visibility = Visibility.Collapsed;
        }


        /// <summary>
        /// Runs its work on the UI thread through Dispatcher.Invoke, and acts only when a plugin
        /// submenu item is selected and the id matches a profile in the list.
        /// </summary>
        private void Dec_OnProfileChanged(Contract.Common.Device device, Guid guid)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (tbPluginSubMenu.SelectedItem != null)
                {
                    var profile = ((MouseVM)this.DataContext).GetMouse.GetProfileList.FirstOrDefault(p => p.DeviceProfile.ProfileId == guid);
                    if (profile != null)
                    {
                        ((MouseVM)this.DataContext).GetMouse.IsCallFromUI = false;
                        ((MouseVM)this.DataContext).GetMouse.SelectedProfile = profile;
                        ((MouseVM)this.DataContext).GetMouse.IsCallFromUI = true;
                        // Both name-based profile selectors are brought in line with the new
                        // profile.
                        custProfile.SetProfile(profile.DeviceProfile.Name);
                        profileDropdownPerformance.SetProfile(profile.DeviceProfile.Name);
                    }
                }
            });

        }

        /// <summary>
        /// A zero foreground handle returns false; otherwise the result is true only when the
        /// foreground window's process is this one and neither the turbo-mode text box nor the
        /// profile window has focus.
        /// </summary>
        public Boolean ApplicationIsActivated()
        {
            var activatedHandle = GetForegroundWindow();
            if (activatedHandle == IntPtr.Zero)
            {
                return false;
            }

            var procId = Process.GetCurrentProcess().Id;
            int activeProcId;
            GetWindowThreadProcessId(activatedHandle, out activeProcId);
            return activeProcId == procId && !TurboModeControl.IsTextBoxFocused() && !custProfile.IsProfileWindowFocused();
        }
        /// <summary>
        /// Key-up writes originalCombination, which holds the key text without the held-modifier
        /// prefixes, and then stops the timer regardless, so a queued elapse finds a null timer and
        /// does not overwrite it.
        /// </summary>
        private void GlobalHook_KeyUpExt(object sender, KeyEventArgsExt e)
        {
            if (ApplicationIsActivated())
            {
                if (UtilityFunctions.ValidateKeyUp(e))
                {
                    // The type test is exact, so only KeyboardFunction itself, not a subclass,
                    // enables recording.
                    if (!string.IsNullOrEmpty(ButtonAssignmentContent.Content?.ToString()) && ButtonAssignmentContent.Content.GetType() == typeof(KeyboardFunction))
                    {
                        if (!string.IsNullOrEmpty(originalCombination) && _keyboardFunctionCommon.IsKeyRecordingSelected())
                        {
                            SetKeyCodeVal(originalCombination);
                            EnableCancelSaveButton();
                        }
                        StopKeyDownTimer();
                    }
                }
            }
        }

        private void GlobalHook_KeyDownExt(object sender, KeyEventArgsExt e)
        {
            if (ApplicationIsActivated())
            {
                // Setting Handled on the hook event keeps the key from being passed on.
                if (UtilityFunctions.IsHandleKeyDown(e))
                {
                    e.Handled = true;
                }

                Keyboard.Focus(btnButtonAssignmentCancel);

                // Special keys go to the else branch: they are only marked handled and never
                // recorded.
                if (!UtilityFunctions.CheckSpecialKeyPress(e.KeyCode))
                {
                    // Both strings are reset on every press, so the name reflects only this press
                    // and the Contains guards below only matter within it.
                    originalCombination = string.Empty;
                    pressedKeyName = string.Empty;
                    scanCode = (ushort)e.ScanCode;
                    virtualKey = (ushort)e.KeyCode;
                    // The converter's modifier from the key code is cast to Modifier and gains the
                    // Extended flag for extended keys; that flag also selects the extended key
                    // name below.
                    int modifierFor =
                        global::Synapse3.Macros.Common.Utilities.RzKeyConverter.GetRzModifierForMappings((int)e.KeyCode);
                    modifier = (Modifier)modifierFor;

                    if (e.IsExtended)
                    {
                        extendedKey = ExtendedKey.Extended;
                        modifier |= Modifier.Extended;
                    }
                    else
                    {
                        extendedKey = ExtendedKey.None;
                    }
                    string rzModifier = string.Empty;
                    string keyCodeText = string.Empty;
                    // For F22 and F24 keyCodeText stays empty and Left Ctrl is not added, so
                    // originalCombination ends empty and key-up writes nothing.
                    if (e.KeyCode != Keys.F22 && e.KeyCode != Keys.F24)
                    {
                        rzModifier = global::Synapse3.Macros.Common.Utilities.RzKeyConverter.GetRzModifierName(modifierFor);
                        keyCodeText = rzModifier + _keyLib.GetKeyName(scanCode, modifier.HasFlag(Modifier.Extended), ApplicationSetting._instance.CurrentDevice.Layout);
                    }

                    // Left checks run before right ones; for example Left Ctrl, Right Alt and a
                    // key give "Ctrl + Right Alt + " followed by the key text.
                    if (Keyboard.IsKeyDown(Key.LeftShift) && !pressedKeyName.Contains("Shift"))
                    {
                        pressedKeyName += "Shift + ";
                    }
                    
                    if (Keyboard.IsKeyDown(Key.RightShift) && !pressedKeyName.Contains("Right Shift"))
                    {
                        pressedKeyName += "Right Shift + ";
                    }
                    
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.KeyCode != Keys.F22 && e.KeyCode != Keys.F24 && !pressedKeyName.Contains("Ctrl"))
                    {
                        pressedKeyName += "Ctrl + ";
                    }

                    if (Keyboard.IsKeyDown(Key.RightCtrl) && !pressedKeyName.Contains("Right Ctrl"))
                    {
                        pressedKeyName += "Right Ctrl + ";
                    }
                    
                    if (Keyboard.IsKeyDown(Key.LeftAlt) && !pressedKeyName.Contains("Alt"))
                    {
                        pressedKeyName += "Alt + ";
                    }

                    if (Keyboard.IsKeyDown(Key.RightAlt) && !pressedKeyName.Contains("Right Alt"))
                    {
                        pressedKeyName += "Right Alt + ";
                    }
                    
                    // The test ignores case; an empty keyCodeText is always contained, so nothing
                    // is appended then.
                    if (!pressedKeyName.ToLower().Contains(keyCodeText.ToLower()))
                    {
                        pressedKeyName += keyCodeText;
                    }

                    // When the converter names a modifier, the held-modifier prefixes are dropped
                    // and the display is just keyCodeText.
                    if(rzModifier != string.Empty)
                    {
                        pressedKeyName = keyCodeText;
                    }

                    originalCombination = keyCodeText;

                    // Only the first key-down of a burst creates the timer; later key-downs within
                    // 70 ms just update pressedKeyName, so the elapse writes the latest
                    // combination.
                    if (_timer == null)
                    {
                        _timer = new Timer()
                        {
                            Enabled = true,
                            Interval = 70
                        };
                        _timer.Elapsed += _timer_Elapsed;
                        _timer.Start();
                    }
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed off the UI thread, so the work is posted to the
        /// Dispatcher; the null check drops a callback queued before key-up stopped the timer.
        /// </summary>
        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                if (_timer != null)
                {
                    if (!string.IsNullOrEmpty(ButtonAssignmentContent.Content?.ToString()) && ButtonAssignmentContent.Content.GetType() == typeof(KeyboardFunction))
                    {
                        if (!string.IsNullOrEmpty(pressedKeyName) && _keyboardFunctionCommon.IsKeyRecordingSelected())
                        {
                            SetKeyCodeVal(pressedKeyName);
                            EnableCancelSaveButton();
                        }
                        StopKeyDownTimer();
                    }
                }
            }));
        }

        /// <summary>
        /// Unhooks, stops, disposes and clears the timer; the null check makes repeat calls
        /// harmless and lets the next key-down create a fresh one.
        /// </summary>
        private void StopKeyDownTimer()
        {
            if (_timer != null)
            {
                _timer.Elapsed -= _timer_Elapsed;
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }
        }

        /// <summary>
        /// Updates both the visible TextBlock and the keyboard function's own text box with the
        /// same value.
        /// </summary>
        private void SetKeyCodeVal(string val)
        {
            GetKeyCodeControl().Text = val;
            _keyboardFunctionCommon.SetTextBoxKey(val);
        }

        /// <summary>
        /// Walks from ButtonAssignmentContent to its ContentPresenter, whose content is taken as a
        /// KeyboardFunction with a StackPanel as Content, and looks up txtKeyCode there; callers
        /// check the content type first.
        /// </summary>
        private TextBlock GetKeyCodeControl()
        {
            return ((UtilityFunctions.FindVisualChild<ContentPresenter>(ButtonAssignmentContent).Content as
                                Ixtelin.Synapse3.ButtonAssignment.KeyboardFunction).Content as StackPanel).FindName("txtKeyCode") as TextBlock;
        }
        #endregion
    }
}
