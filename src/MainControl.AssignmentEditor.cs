/*
 * Builds and checks the editor shown when an assignment type is chosen for a mouse button.
 * DisplayUI maps the chosen type to an editor from ButtonAssignmentFactory and places it in
 * ButtonAssignmentContent. CheckInputAssignments then sets the save and cancel buttons from the
 * editor's model, and DisplayUI loads the focused button's turbo settings and wires the turbo and
 * key events. Those events, and the property change handlers of the text, launch program and DPI
 * models, later run the same enable or disable decision again. The global keyboard hook and the
 * recorded key fields are shared state: every DisplayUI starts with RemoveHooks, and a new hook is
 * created only for the keyboard editor.
 */
namespace Ixtelin.Mouse.UI
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Gma.System.MouseKeyHook;
    using Ixtelin.Synapse3.Advanced.ViewModel;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.Model;
    using Ixtelin.Synapse3.TurboMode;
    using ButtonAssignment = Ixtelin.Synapse3.ButtonAssignment;
    using Common = Ixtelin.Synapse3.Common;

    public partial class MainControl : UserControl, Ixtelin.Synapse3.Common.CommonNavigationalPropertiesInterface, Ixtelin.Synapse3.Common.IMacro
    {
        #region User defined function
        #region Button Assignment User defined Functions
        /// <summary>
        /// Decides whether save and cancel start enabled for the editor just placed in
        /// ButtonAssignmentContent, and subscribes to the model events that change that later. An
        /// empty assignment usually means nothing is stored yet, so most branches enable only when
        /// the model has at least one option to pick. For example, a MouseFunction model with three
        /// Functions and an empty assignment enables the buttons, and one with zero Functions
        /// disables them. A non-empty assignment always enables.
        /// </summary>
        private void CheckInputAssignments(BtnAssignmentScreenInterface ObjInterface, string assignment)
        {
            // Both configure links are hidden first, and only the macro and lighting branches show
            // them again, so a link never stays visible from an earlier editor.
            configureLightpacs.Visibility = Visibility.Collapsed;
            configureMacros.Visibility = Visibility.Collapsed;
            // These three editors need no further input, so the user can save or cancel at once.
            if (((ObjInterface is ButtonAssignment.DefaultButtonAssignment) || (ObjInterface is ButtonAssignment.HypershiftControl) || (ObjInterface is ButtonAssignment.DisableControl)))
            {
                EnableCancelSaveButton();
            }
            else if (ObjInterface is ButtonAssignment.MouseFunction)
            {
                if (assignment == string.Empty)
                {
                    if (((MouseFunctionModel)GetSetObjIBaseModel).Functions.Count == 0)
                        DisableCancelSaveButton();
                    else
                        EnableCancelSaveButton();

                }
                else
                {
                    EnableCancelSaveButton();
                }

            }
            else if (ObjInterface is ButtonAssignment.SensitivityType)
            {
                ((ButtonAssignment.SensitivityType)ObjInterface).GetMouseDPIModel.PropertyChanged += GetMouseDPIModel_PropertyChanged;
                if (assignment == string.Empty)
                {
                    if (((SensitivityModel)GetSetObjIBaseModel).SensitivityTypes.Count == 0)
                        DisableCancelSaveButton();
                    else
                        EnableCancelSaveButton();
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface is ButtonAssignment.MultiMedia)
            {
                if (assignment == string.Empty)
                {
                    if (((MultimediaModel)GetSetObjIBaseModel).MultimediaFunctions.Count == 0)
                        DisableCancelSaveButton();
                    else
                        EnableCancelSaveButton();
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface is ButtonAssignment.Windows8Charms)
            {
                if (assignment == string.Empty)
                {
                    if (((Windows8CharmsModel)GetSetObjIBaseModel).CharmsList.Count == 0)
                        DisableCancelSaveButton();
                    else
                        EnableCancelSaveButton();
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface is ButtonAssignment.WindowsShortCuts)
            {
                if (assignment == string.Empty)
                {
                    if (((WindowsShortcutsModel)GetSetObjIBaseModel).ShortcutsList.Count == 0)
                        DisableCancelSaveButton();
                    else
                        EnableCancelSaveButton();
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }

            else if (ObjInterface.GetType() == typeof(ButtonAssignment.KeyboardFunction))
            {
                // The keyboard editor has no list to count, so an empty assignment disables the
                // buttons until a key is recorded.
                if (assignment == string.Empty)
                    DisableCancelSaveButton();
                else
                    EnableCancelSaveButton();
                // Focus is moved into the keyboard editor and then onto its key code control so
                // typed keys reach it. The editor is cast from ButtonAssignmentContent.Content, so
                // this depends on DisplayUI having set the content before this call.
                Keyboard.Focus((ButtonAssignment.KeyboardFunction)ButtonAssignmentContent.Content);
                ((ButtonAssignment.KeyboardFunction)ButtonAssignmentContent.Content).SetFocus();
                Keyboard.Focus(GetKeyCodeControl());
                FocusManager.SetFocusedElement(((StackPanel)(((ButtonAssignment.KeyboardFunction)
                    Common.UtilityFunctions.FindVisualChild<ContentPresenter>(ButtonAssignmentContent).Content).Content)),
                    GetKeyCodeControl());
                // Walks every group's inner ListBox and focuses each list item whose assignment is
                // the KEYBOARD string. This needs the item containers to be generated, because
                // ContainerFromItem is used for both the group and the button.
                foreach (ButtonGroup buttonGroup in ButtonAssignmentList.Items)
                {
                    ListBox listbox = Common.UtilityFunctions.FindVisualChild<ListBox>(ButtonAssignmentList.ItemContainerGenerator.ContainerFromItem(buttonGroup) as ListBoxItem);
                    foreach (ButtonModel button in listbox.Items)
                    {
                        ListBoxItem item = listbox.ItemContainerGenerator.ContainerFromItem(button) as ListBoxItem;
                        if (((ButtonModel)item.Content).Assignment == Common.UtilityFunctions.GetStringValue(AssignmentType.KEYBOARD))
                        {
                            item.Focus();
                            Keyboard.Focus(item);
                            FocusManager.SetFocusedElement(listbox, item);
                        }
                    }
                }

            }
            else if (ObjInterface.GetType() == typeof(ButtonAssignment.AssignMacro))
            {
                // The macro editor is the only branch that shows the configure macros link.
                configureMacros.Visibility = Visibility.Visible;
                if (assignment == string.Empty)
                {
                    if (((MacrosConfigrationModel)GetSetObjIBaseModel).AvailableMacros.Count == 0)
                        DisableCancelSaveButton();
                    else
                        EnableCancelSaveButton();
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface.GetType() == typeof(ButtonAssignment.SwitchProfile))
            {
                if (assignment == string.Empty)
                {
                    // A profile switch needs both a profile to target and a chosen action, and
                    // Minimum_Invalid_Value means no action has been chosen. Either gap keeps the
                    // buttons disabled.
                    if (((SwitchProfileModel)GetSetObjIBaseModel).AllProfiles.Count == 0 || ((SwitchProfileModel)GetSetObjIBaseModel).SelectedProfileAction == InterDevice_ProfileNavigationAssignment.Minimum_Invalid_Value)
                        DisableCancelSaveButton();
                    else
                        EnableCancelSaveButton();
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface.GetType() == typeof(ButtonAssignment.SwitchLighting))
            {
                // The lighting editor is the only branch that shows the configure lightpacs link.
                configureLightpacs.Visibility = Visibility.Visible;
                if (assignment == string.Empty)
                {
                    if (((SwitchLightingModel)GetSetObjIBaseModel).AllLightpacs.Count == 0)
                        DisableCancelSaveButton();
                    else
                        EnableCancelSaveButton();
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface.GetType() == typeof(ButtonAssignment.InterDevice))
            {
                if (assignment == string.Empty)
                {
                    // Same rule as the profile switch, but counted against ConnectedDevices.
                    if (((InterdeviceModel)GetSetObjIBaseModel).ConnectedDevices.Count == 0 || ((InterdeviceModel)GetSetObjIBaseModel).SelectedProfileAction == InterDevice_ProfileNavigationAssignment.Minimum_Invalid_Value)
                        DisableCancelSaveButton();
                    else
                        EnableCancelSaveButton();
                }
                else
                {
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface.GetType() == typeof(ButtonAssignment.LaunchProgram))
            {
                // LaunchProgram_PropertyChanged is subscribed in both cases, so later edits to the
                // path, site or selection decide the buttons. Only the starting state depends on
                // the assignment.
                if (assignment == string.Empty)
                {
                    ((LaunchProgramsModel)(GetSetObjIBaseModel)).PropertyChanged += LaunchProgram_PropertyChanged;
                    DisableCancelSaveButton();
                }
                else
                {
                    ((LaunchProgramsModel)(GetSetObjIBaseModel)).PropertyChanged += LaunchProgram_PropertyChanged;
                    EnableCancelSaveButton();
                }
            }
            else if (ObjInterface.GetType() == typeof(ButtonAssignment.TextFunction))
            {
                // As with launch program, TextFunction_PropertyChanged takes over after this, and
                // an empty start waits for text.
                if (assignment == string.Empty)
                {
                    ((TextFunctionModel)(GetSetObjIBaseModel)).PropertyChanged += TextFunction_PropertyChanged;
                    DisableCancelSaveButton();
                }
                else
                {
                    ((TextFunctionModel)(GetSetObjIBaseModel)).PropertyChanged += TextFunction_PropertyChanged;
                    EnableCancelSaveButton();
                }
            }
            else
                DisableCancelSaveButton();

        }

        /// <summary>
        /// Only changes to X, Y or ThumbText enable the buttons, and other property names are
        /// ignored. This handler never disables them again.
        /// </summary>
        private void GetMouseDPIModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "X" || e.PropertyName == "Y" || e.PropertyName == "ThumbText")
            {
                btnSave.IsEnabled = true;
                btnButtonAssignmentCancel.IsEnabled = true;
            }
        }

        void TextFunction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // If the sender is not a TextFunctionModel, the null-conditional gives null and the
            // buttons are disabled.
            if (!String.IsNullOrEmpty((sender as TextFunctionModel)?.TextValue))
            {
                EnableCancelSaveButton();
            }
            else
            {
                DisableCancelSaveButton();
            }
        }

        void LaunchProgram_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Enables when a program is selected and has a path, or when a website is selected and
            // has an address. For example, SelectedProgram true with an empty ProgramPath and
            // SelectedWebsite false gives disabled.
            if ((!String.IsNullOrEmpty((sender as LaunchProgramsModel)?.ProgramPath) && (sender as LaunchProgramsModel).SelectedProgram) || ((sender as LaunchProgramsModel).SelectedWebsite && !String.IsNullOrEmpty((sender as LaunchProgramsModel)?.SiteAddress)))
            {
                EnableCancelSaveButton();
            }
            else
            {
                DisableCancelSaveButton();
            }

        }
        /// <summary>
        /// The key handlers are detached before the hook is disposed. A key recorded while the
        /// hook ran is dropped with it, so only a key recorded since the keyboard editor opened
        /// is saved.
        /// </summary>
        private void RemoveHooks()
        {
            // globalHook stays null until the keyboard editor has been shown once, so the first
            // call only clears the key fields.
            if (globalHook != null)
            {
                globalHook.KeyDownExt -= GlobalHook_KeyDownExt;
                globalHook.KeyUpExt -= GlobalHook_KeyUpExt;
                globalHook.Dispose();
            }
            // Runs even when no hook exists, so every DisplayUI starts with no recorded key.
            ClearRecordedKey();
        }

        /// <summary>
        /// Forgets the key recorded in the keyboard editor, so a save takes the stored key.
        /// </summary>
        private void ClearRecordedKey()
        {
            scanCode = 0;
            extendedKey = 0;
            modifier = 0;
            virtualKey = 0;
        }

        /// <summary>
        /// Shows the editor for type and applies assignment to it. The order matters: the old hook
        /// is removed, the editor is created and filled, its input is checked, the turbo section is
        /// set up, and the final comparison may disable save and cancel again.
        /// </summary>
        private void DisplayUI(string type, string assignment)
        {

            String strType = "";
            // The mouse type string and the default editor resolve to the same editor. When type
            // equals the upper-cased assignmentTypeMouse resource, strType becomes the upper-cased
            // Function_DEFAULT resource.
            if (type == Application.Current.TryFindResource("assignmentTypeMouse").ToString().ToUpper())
            {
                strType = Application.Current.TryFindResource("Function_DEFAULT").ToString().ToUpper();
            }
            else
            {
                strType = type;
            }

            razerhypershift.Visibility = Visibility.Collapsed;

            // Done before any new editor is built, so a hook and recorded key from an earlier
            // keyboard editor never carry over to this one.
            RemoveHooks();

            // The factory returns null for a type it does not know. In that case the content is
            // set to an empty string and everything after the null checks is skipped.
            BtnAssignmentScreenInterface objInterface = ButtonAssignment.ButtonAssignmentFactory.CreateandReturnObj(strType);
            if (objInterface != null)
            {
                ButtonAssignmentContent.Content = objInterface;
                UpdateAssignmentUI(strType, assignment);
            }
            else
                ButtonAssignmentContent.Content = "";

            // CheckInputAssignments
            if (objInterface != null)
            {
                // Runs before the turbo wiring and before the final comparison, and that
                // comparison can turn off buttons this call enabled.
                CheckInputAssignments(objInterface, assignment);
                // This ButtonGroup obj is used to take a current active button by taking "IsFocused" as a property and sets its turbo values in turbo section
                ButtonModel buttonModel = new ButtonModel();
                foreach (ButtonGroup buttonGroup in objMouseVM.SelectedProfile.GetSetButtonGroup)
                {
                    // Takes the first button with IsFocused true, scanning groups in order and
                    // stopping at the first group that has one.
                    buttonModel = buttonGroup.ButtonList.Where(obj => obj.IsFocused == true).FirstOrDefault();
                    if (buttonModel != null)
                        break;
                }
                #region keyboard
                if (objInterface.GetType() == typeof(ButtonAssignment.KeyboardFunction))
                {
                    // A new global hook is attached each time the keyboard editor is shown.
                    // Earlier in this method RemoveHooks disposed the previous one before this
                    // field is replaced.
                    globalHook = Hook.GlobalEvents();
                    globalHook.KeyDownExt += GlobalHook_KeyDownExt;
                    globalHook.KeyUpExt += GlobalHook_KeyUpExt;
                    // Collapsed first and shown again only when the current button action is not a
                    // scroll direction.
                    TurboModeControl.Visibility = Visibility.Collapsed;
                    //turbo is not applicable for mouse scroll (without any button mapping); makes control as visible
                    if (Common.ApplicationSetting._instance.ButtonAction.ToUpper() != "SCROLLUP"
                        && Common.ApplicationSetting._instance.ButtonAction.ToUpper() != "SCROLLDOWN")
                    {
                        TurboModeControl.Visibility = Visibility.Visible;
                    }

                    // A button with no keyboard turbo settings gets an empty TurboModeModel, so
                    // the copies below can read IsEnabled and TurboSpeed.
                    if (buttonModel.TurboModeKeyboard == null)
                    {
                        buttonModel.TurboModeKeyboard = new TurboModeModel();
                    }
                    // The stored turbo values are copied into objLocalKeyboardModel, which the
                    // turbo control binds to. The edited model gets a new TurboModeModel with the
                    // same values, and oldButtonActionBaseModel is given objLocalKeyboardModel.
                    objLocalKeyboardModel.IsEnabled = buttonModel.TurboModeKeyboard.IsEnabled;
                    objLocalKeyboardModel.TurboSpeed = buttonModel.TurboModeKeyboard.TurboSpeed;
                    TurboModeControl.DataContext = objLocalKeyboardModel;
                    ((KeyboardFunctionModel)GetSetObjIBaseModel).TurboMode = new TurboModeModel();
                    ((KeyboardFunctionModel)GetSetObjIBaseModel).TurboMode.IsEnabled = objLocalKeyboardModel.IsEnabled;
                    ((KeyboardFunctionModel)GetSetObjIBaseModel).TurboMode.TurboSpeed = objLocalKeyboardModel.TurboSpeed;
                    ((KeyboardFunctionModel)oldButtonActionBaseModel).TurboMode = objLocalKeyboardModel;
                    // The turbo checkbox, speed box and slider all feed the same check in
                    // chkEnableTurbo_CheckedChanged.
                    if (ButtonAssignmentContent.Content.GetType() == typeof(ButtonAssignment.KeyboardFunction))
                    {
                        // A key up in the key code box runs the same check as the turbo controls,
                        // so recording a key can enable save.
                        GetKeyCodeControl().KeyUp += txtKeyCode_KeyUp;
                        ((CheckBox)(TurboModeControl.FindName("chkEnableTurbo"))).Checked += chkEnableTurbo_CheckedChanged;
                        ((CheckBox)(TurboModeControl.FindName("chkEnableTurbo"))).Unchecked += chkEnableTurbo_CheckedChanged;
                        ((TextBox)(TurboModeControl.FindName("txtTurboSpeed"))).TextChanged += txtTurboSpeed_TextChanged;
                        ((Slider)(TurboModeControl.FindName("singleTickSlider"))).ValueChanged += singleTickSlider_ValueChanged;
                    }

                }
                else if (objInterface.GetType() == typeof(ButtonAssignment.MouseFunction))
                {
                    // The mouse editor follows the keyboard pattern, but with TurboModeMouse and
                    // objLocalMouseModel, and with no key code handler.
                    if (buttonModel.TurboModeMouse == null)
                    {
                        buttonModel.TurboModeMouse = new TurboModeModel();
                    }
                    TurboModeControl.Visibility = Visibility.Collapsed;
                    if (Common.ApplicationSetting._instance.ButtonAction.ToUpper() != "SCROLLUP" && Common.ApplicationSetting._instance.ButtonAction.ToUpper() != "SCROLLDOWN")
                    {
                        TurboModeControl.Visibility = Visibility.Visible;
                    }

                    objLocalMouseModel.IsEnabled = buttonModel.TurboModeMouse.IsEnabled;
                    objLocalMouseModel.TurboSpeed = buttonModel.TurboModeMouse.TurboSpeed;
                    TurboModeControl.DataContext = objLocalMouseModel;
                    ((MouseFunctionModel)GetSetObjIBaseModel).TurboMode = new TurboModeModel();
                    ((MouseFunctionModel)GetSetObjIBaseModel).TurboMode.IsEnabled = objLocalMouseModel.IsEnabled;
                    ((MouseFunctionModel)GetSetObjIBaseModel).TurboMode.TurboSpeed = objLocalMouseModel.TurboSpeed;
                    ((MouseFunctionModel)oldButtonActionBaseModel).TurboMode = objLocalMouseModel;
                    // The handlers are attached only when the content is really the mouse editor.
                    if (ButtonAssignmentContent.Content.GetType() == typeof(ButtonAssignment.MouseFunction))
                    {
                        ((CheckBox)(TurboModeControl.FindName("chkEnableTurbo"))).Checked += chkEnableTurbo_CheckedChanged;
                        ((CheckBox)(TurboModeControl.FindName("chkEnableTurbo"))).Unchecked += chkEnableTurbo_CheckedChanged;
                        ((TextBox)(TurboModeControl.FindName("txtTurboSpeed"))).TextChanged += txtTurboSpeed_TextChanged;
                        ((Slider)(TurboModeControl.FindName("singleTickSlider"))).ValueChanged += singleTickSlider_ValueChanged;
                    }
                    // A temporary model is used only to look up the function by name, ignoring
                    // case. Find returns null when no name matches, and that is not function 5.
                    MouseFunctionModel mouseModelTemp = new MouseFunctionModel();
                    // Left unset for an empty assignment, so SelectedFunction stays as the new
                    // model leaves it and the Id check below compares against that.
                    if (assignment != string.Empty)
                        mouseModelTemp.SelectedFunction = mouseModelTemp.Functions.Find((a) => { return (a.Function.ToUpper() == assignment.ToUpper()); });
                    // Function Id 5 with mouse turbo on shows the invalid message.
                    // chkEnableTurbo_CheckedChanged applies the same rule when turbo is toggled.
                    if (mouseModelTemp.SelectedFunction?.Id == 5)
                    {
                        // Reads the stored TurboModeMouse flag, not the checkbox. When the
                        // function is not 5, the message visibility is left as it was.
                        if (buttonModel.TurboModeMouse.IsEnabled)
                        {
                            InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
                        }
                    }
                }
                else if (objInterface.GetType() == typeof(ButtonAssignment.SensitivityType))
                {
                    // Scroll buttons get their own list of sensitivity types through
                    // SetSensitivityTypesForScroll. With no stored assignment, the first entry is
                    // preselected and the invalid message hidden. This relies on the list being
                    // non-empty after the call.
                    if (buttonModel.ButtonKey == "ScrollUp" || buttonModel.ButtonKey == "ScrollDown")
                    {
                        ((SensitivityModel)((ButtonAssignment.SensitivityType)objInterface).DataContext).SetSensitivityTypesForScroll(assignment);
                        if (assignment == string.Empty)
                        {
                            ((SensitivityModel)((ButtonAssignment.SensitivityType)objInterface).DataContext).SelectedType = ((SensitivityModel)((ButtonAssignment.SensitivityType)objInterface).DataContext).SensitivityTypes[0];
                            InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
                        }
                    }
                    // Turbo does not apply to the sensitivity editor.
                    TurboModeControl.Visibility = Visibility.Collapsed;
                }

                else
                    TurboModeControl.Visibility = Visibility.Collapsed;

                // Works out which type the button already holds. A mouse assignment, or a
                // sensitivity assignment on an unmapped button, counts as the default type.
                string assignmentTemp = string.Empty;
                if (buttonModel.Assignment.Equals(Application.Current.TryFindResource("assignmentTypeMouse")?.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                    (buttonModel.Assignment.Equals(Application.Current.TryFindResource("Function_SENSITIVITY")?.ToString(), StringComparison.InvariantCultureIgnoreCase) && !buttonModel.IsMapped))
                    assignmentTemp = Application.Current.TryFindResource("Function_DEFAULT")?.ToString();
                else
                    assignmentTemp = buttonModel.Assignment;
                // When the shown editor matches what the button already holds, save and cancel are
                // turned off, overriding CheckInputAssignments. For example, Assignment
                // "Sensitivity" with IsMapped false becomes the default string, so choosing the
                // default type disables both buttons.
                if (strType.ToUpper() == assignmentTemp.ToUpper())
                    DisableCancelSaveButton();
                #endregion
            }

        }
        #endregion
        #region Menu UI user defined methods
        /// <summary>
        /// Either button may be null, and each is disabled only when present, so a call with
        /// neither is harmless.
        /// </summary>
        private void DisableCancelSaveButton()
        {
            if (btnSave != null)
            {
                btnSave.IsEnabled = false;
            }
            if (btnButtonAssignmentCancel != null)
            {
                btnButtonAssignmentCancel.IsEnabled = false;
            }

        }
        #endregion

        #endregion

        /// <summary>
        /// Any slider move runs the shared check, which ignores its sender and event arguments, so
        /// nulls are passed.
        /// </summary>
        private void singleTickSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            chkEnableTurbo_CheckedChanged(null, null);
        }
        /// <summary>
        /// Each edit of the speed text also runs the shared check.
        /// </summary>
        private void txtTurboSpeed_TextChanged(object sender, TextChangedEventArgs e)
        {
            chkEnableTurbo_CheckedChanged(null, null);
        }
        /// <summary>
        /// Recomputes the save and cancel state for whichever editor is shown. Content that is
        /// neither the keyboard editor nor the mouse editor leaves the buttons as they were.
        /// </summary>
        void chkEnableTurbo_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (ButtonAssignmentContent.Content != null)
            {
                if (ButtonAssignmentContent.Content is ButtonAssignment.KeyboardFunction)
                {
                    // For the keyboard editor, save is allowed when key recording is not the
                    // selected mode or a rebind key has been set. Recording mode with no
                    // RebindKeyTo keeps it disabled.
                    if (!_keyboardFunctionCommon.IsKeyRecordingSelected() || !string.IsNullOrEmpty((GetSetObjIBaseModel as KeyboardFunctionModel)?.RebindKeyTo))
                        EnableCancelSaveButton();
                    else
                        DisableCancelSaveButton();

                }
                else if (ButtonAssignmentContent.Content is ButtonAssignment.MouseFunction)
                {
                    // The mouse editor always enables the buttons. For function 5, the invalid
                    // message follows the live checkbox: IsChecked == true shows it, and false or
                    // an indeterminate null hides it.
                    EnableCancelSaveButton();
                    if ((((MouseFunctionModel)GetSetObjIBaseModel).SelectedFunction.Id == 5))
                    {
                        if (((CheckBox)(TurboModeControl.FindName("chkEnableTurbo"))).IsChecked == true)
                        {
                            InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs the shared check after each key release in the key code box, so the save state
        /// follows the key entered.
        /// </summary>
        void txtKeyCode_KeyUp(object sender, KeyEventArgs e)
        {
            chkEnableTurbo_CheckedChanged(null, null);
        }
    }
}
