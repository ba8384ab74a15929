/*
 * Part of the mouse main control. It decides whether the assignment model in the editor differs
 * from a button's stored assignment, resets a mapping to its default mouse state, and handles UI
 * events. The dual-mode toggle handler drops the current selection and hooks, hides the first-run
 * Hypershift popup, collapses the button list and action panels, clears the shared models
 * getSetObjIBaseModel and oldButtonActionBaseModel, reloads key status for the new toggle state
 * and rebinds the top view.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.Mouse;


namespace Ixtelin.Mouse.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface,IMacro
    {
        #region Variables


        #endregion


        // Validate IBaseModel if change button assignment
        bool ValidateChangeInAssignment(ButtonModel objButton)
        {
            // rtn starts false and a branch sets it true only when its model type and values show
            // a change, so unmatched cases report no change.
            bool rtn = false;
            // With no button or no current model, the method returns false.
            if (objButton != null && getSetObjIBaseModel != null)
            {
                // Types are compared exactly, so a subclass of a listed model matches no branch
                // and yields false.
                if (getSetObjIBaseModel.GetType() == typeof(DefaultModel))
                {
                    // The stored Assignment is compared with the model's full type name, which
                    // includes its namespace, so the two differ whenever the button was assigned
                    // some other kind of action.
                    if (objButton.Assignment != getSetObjIBaseModel.GetType().ToString())
                        rtn = true;
                    if (objButton.AssignmentValue != ((DefaultModel)getSetObjIBaseModel).DefaultKey)
                        rtn = true;
                }
                else if (getSetObjIBaseModel.GetType() == typeof(MouseFunctionModel))
                    rtn = true;
                else if (getSetObjIBaseModel.GetType() == typeof(KeyboardFunctionModel))
                    rtn = true;
                else if (getSetObjIBaseModel.GetType() == typeof(InterdeviceModel))
                {
                    // With no selected profile, nothing counts as a change. Otherwise the button
                    // value is compared with that profile's name.
                    if (((InterdeviceModel)getSetObjIBaseModel).SelectedProfile != null && objButton.AssignmentValue != ((InterdeviceModel)getSetObjIBaseModel).SelectedProfile.Name)
                        rtn = true;
                }
                else if (getSetObjIBaseModel.GetType() == typeof(SensitivityModel))
                {
                    if (objButton.Assignment != getSetObjIBaseModel.GetType().ToString())
                        rtn = true;
                    // For sensitivity, both the assignment type name and the selected sensitivity
                    // type are checked, as for the default model.
                    if (objButton.AssignmentValue != ((SensitivityModel)getSetObjIBaseModel).SelectedType.Type)
                        rtn = true;
                }
                else if (getSetObjIBaseModel.GetType() == typeof(MacrosConfigrationModel))
                {
                    // Any selected macro counts as a change, whichever macro the button already
                    // holds.
                    if (((MacrosConfigrationModel)getSetObjIBaseModel).SelectedMacro != null)
                        rtn = true;
                }
                else if (getSetObjIBaseModel.GetType() == typeof(LaunchProgramsModel))
                {
                    // Changed when the value is neither the program path nor the site address.
                    if (objButton.AssignmentValue != ((LaunchProgramsModel)getSetObjIBaseModel).ProgramPath &&
                        objButton.AssignmentValue != ((LaunchProgramsModel)getSetObjIBaseModel).SiteAddress)
                        rtn = true;
                }
                else if (getSetObjIBaseModel.GetType() == typeof(SwitchProfileModel))
                {
                    // The stored value is compared with the localized text of the selected action,
                    // so it must have been saved in that same localized form to match.
                    if (objButton.AssignmentValue != UtilityFunctions.GetLocalizedValue(((SwitchProfileModel)getSetObjIBaseModel).SelectedProfileAction))
                        rtn = true;
                }
                else if (getSetObjIBaseModel.GetType() == typeof(SwitchLightingModel))
                {
                    // As with interdevice, a missing lightpac selection reports no change.
                    if (((SwitchLightingModel)getSetObjIBaseModel).SelectedLightpac != null && objButton.AssignmentValue != ((SwitchLightingModel)getSetObjIBaseModel).SelectedLightpac.Name)
                        rtn = true;
                }
                else if (getSetObjIBaseModel.GetType() == typeof(MultimediaModel))
                {
                    // Compared with the function string of the selected multimedia entry.
                    if (objButton.AssignmentValue != ((MultimediaModel)getSetObjIBaseModel).SelectedFunction.Function)
                        rtn = true;
                }
                else if (getSetObjIBaseModel.GetType() == typeof(Windows8CharmsModel))
                {
                    // Compared with the name of the selected charm.
                    if (objButton.AssignmentValue != ((Windows8CharmsModel)getSetObjIBaseModel).SelectedCharm.Name)
                        rtn = true;
                }
                else if (getSetObjIBaseModel.GetType() == typeof(WindowsShortcutsModel))
                {
                    // Compared with the selected shortcut's Shourtcut value.
                    if (objButton.AssignmentValue != ((WindowsShortcutsModel)getSetObjIBaseModel).SelectedShortcut.Shourtcut)
                        rtn = true;
                }
                else if (getSetObjIBaseModel.GetType() == typeof(DisableModel))
                    rtn = true;
                else if (getSetObjIBaseModel.GetType() == typeof(TextFunctionModel))
                    rtn = true;
                else if (getSetObjIBaseModel.GetType() == typeof(HypershiftModel))
                    rtn = true;
            }
            // Mouse, keyboard, disable, text and Hypershift models report a change whenever they
            // are current, without comparing values.
            return rtn;
        }

        // Make defalut values in mapping object of button
        void MakeDefaultValuesMappingObject(Contract.MappingsLib.Mapping objMapping)
        {
            // Resets the mapping to a default mouse mapping and clears every action group, so no
            // group from an earlier assignment remains attached.
            objMapping.InputType = Contract.MappingsLib.InputType.Mouse;
            objMapping.IsDefault = true;
            objMapping.KeyGroup = null;
            objMapping.LaunchGroup = null;
            objMapping.MacroGroup = null;
            objMapping.MappingGroup = Contract.MappingsLib.MappingGroup.Mouse;
            objMapping.MouseGroup = null;
            objMapping.MultimediaGroup = null;
            objMapping.ProfileGroup = null;
            objMapping.SensitivityGroup = null;
            objMapping.TextBlockGroup = null;
            objMapping.Windows8CharmsGroup = null;
            objMapping.WindowsShortcutGroup = null;
        }
        //Update Button Binding On Ui When button Assignment is changed on profile change
        private void UpdateAssignmentBinding(ButtonModel objButtonModel)
        {
            // Calls the top view control's AssignmentBinding without passing the given button
            // model.
            objMouseTopViewControl.AssignmentBinding();
        }

        #region UIHandlers

        /// <summary>
        /// Any mouse press in the assignment list hides the onthefly element.
        /// </summary>
        private void ButtonAssignmentList_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            onthefly.Visibility = Visibility.Collapsed;
        }

        private void btnDualModeToggle_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // Without a data context the toggle has no effect.
            if ((MouseVM)DataContext == null)
                return;

            // The last selection and hooks are cleared before switching modes, so the next
            // selection starts fresh.
            lastSelectedButtonModel = null;
            RemoveHooks();
            // On the first toggle the Hypershift hint is hidden and IsHypershiftFirstLoad is saved
            // as false, so the hint is not shown again.
            if (popUpIxtelinHypershift.Visibility == System.Windows.Visibility.Visible)
            {
                popUpIxtelinHypershift.Visibility = System.Windows.Visibility.Hidden;
                animationIxtelinHypershift.Visibility = System.Windows.Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsHypershiftFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }

            // Each flag is set false before ShowHideButtonMapping runs, so the call receives the
            // updated visibility of both panels.
            if (((MouseVM)DataContext).GetMouse.IsButtonListVisible)
            {
                ((MouseVM)DataContext).GetMouse.IsButtonListVisible = false;
                UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, false, ((MouseVM)DataContext).GetMouse.IsButtonListVisible, ((MouseVM)DataContext).GetMouse.IsButtonActionVisible);
            }

            if (((MouseVM)DataContext).GetMouse.IsButtonActionVisible)
            {
                ((MouseVM)DataContext).GetMouse.IsButtonActionVisible = false;
                UtilityFunctions.ShowHideButtonMapping(pnlButtonAssignments, false, ((MouseVM)DataContext).GetMouse.IsButtonListVisible, ((MouseVM)DataContext).GetMouse.IsButtonActionVisible);
            }

            // With no selected profile, the handler stops after closing the panels, and the
            // current models are not cleared.
            if (objMouseVM.GetMouse.SelectedProfile == null)
                return;

            // Both the current and previous action models are dropped, so no pending edit carries
            // across the mode switch.
            getSetObjIBaseModel = null;
            oldButtonActionBaseModel = null;

            // The toggle's checked state picks which key status LoadKeysStatus loads.
            if(((ToggleButton)sender).IsChecked.Value)
                LoadKeysStatus(true);
            else
                LoadKeysStatus(false);

            // The view is rebound and its z-order updated after the key status reloads, so it
            // shows the new state.
            objMouseTopViewControl.AssignmentBinding();
            objMouseTopViewControl.UpdateZIndex();

            // Replace Image Source Here
            objMouseVM.GetMouse.SelectedProfile.GetSetButtonGroup[0].GroupImage = topViewImage;
        }

        /// <summary>
        /// Only when the current model is a keyboard function and its view is shown does a press on
        /// the content give focus back to that view.
        /// </summary>
        private void ButtonAssignmentContent_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if(getSetObjIBaseModel.GetType() == typeof(KeyboardFunctionModel))
            { 
                if (ButtonAssignmentContent.Content.GetType() == typeof(KeyboardFunction))
                {
                    ((KeyboardFunction)ButtonAssignmentContent.Content).SetFocus();
                }
            }
            
        }
       
        #endregion
    }
}
