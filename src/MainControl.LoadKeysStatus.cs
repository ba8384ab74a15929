/*
 * Loads the stored key mappings of one layer, base or Hypershift, onto the on-screen mouse buttons
 * of the selected profile. For each mapping of that layer, LoadKeysStatus turns the mapping's
 * mouse or DKM input into a button key, which depends on handedness, and looks that key up in
 * every button group. A matched button can get a label in AssignmentValue, a selected entry in its
 * FunctionList, an assignment model and an Assignment type, along one short path for default
 * mappings and one branch per MappingGroup for the rest. Shared state read along the way includes
 * objKeyMappingList, objMouseVM, objLightPacks, objMacroClient and lastSelectedButtonModel, and
 * dual-mode sensitivity CycleUp mappings are rewritten in the mapping list itself. After all
 * mappings, the button held in lastSelectedButtonModel gets its focus and function back, and for
 * the base layer LoadTopView shows the top view before the first group's image is set.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.Common;
using Contract.Common;
using Contract.MappingsLib;
using Synapse3.Macros.Common.Utilities;
using Ixtelin.Synapse3.Logging;
using Contract.KeymappingsLib;
using Contract.LightingEffectsLib;
using Contract.MacroLib;

namespace Ixtelin.Mouse.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl,CommonNavigationalPropertiesInterface, IMacro
    {


        /// <summary>
        /// Set Keys Status oh whether there is a mapping or not
        /// </summary>
        public void LoadKeysStatus(bool isHyperShift)
        {
            // This runs before the mapping loop. The loop only writes to buttons that some
            // mapping of this layer reaches. Every other button keeps the state this call and
            // earlier loads left on it.
            RefreshButtonGroup(isHyperShift);
            // Only the mappings of the other layer are left out; default and saved Mouse mappings
            // reach the mouse branches below.
            foreach (Mapping mapping in objKeyMappingList.MappingList.Where(item => item.IsHyperShift == isHyperShift))
            {
                // The same mapping is tested against every button group of the selected profile,
                // so a button key present in more than one group is updated in each group that
                // holds it. btn_key is worked out again on each pass, though it depends only on
                // the mapping and on IsRightHanded, which is read from the view model every time.
                foreach (ButtonGroup btngrp in objMouseVM.GetMouse.SelectedProfile.GetSetButtonGroup)
                {
                    // When no test in either chain below matches, btn_key keeps this starting
                    // value and no input-based key is chosen for the mapping.
                    string btn_key = string.Empty;
                    // When IsRightHanded is false, each of the six inputs in this chain goes to
                    // the button key of the same name: LeftClick to Btn_LeftClick, Right to
                    // Btn_RightScroll, DKM Btn_4 to Btn_4, and so on. The chain is else-if and
                    // tests MouseInput before DKMInput, so a mapping whose MouseInput is one of
                    // the four clicks or scrolls never has its DKMInput read here.
                    if (!objMouseVM.GetMouse.IsRightHanded)
                    {
                        // Inputs are matched as text: Convert.ToString of the mapping's value is
                        // compared with the string GetStringValue returns for the hardware key,
                        // and == on strings is an ordinal, case-sensitive comparison.
                        if (Convert.ToString(mapping.MouseInput) == UtilityFunctions.GetStringValue(HardwareKeyType.LeftClick))
                        {
                            btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_LeftClick);
                        }
                        else if (Convert.ToString(mapping.MouseInput) == UtilityFunctions.GetStringValue(HardwareKeyType.RightClick))
                        {
                            btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_RightClick);
                        }
                        else if (Convert.ToString(mapping.MouseInput) == UtilityFunctions.GetStringValue(HardwareKeyType.Right))
                        {
                            btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_RightScroll);
                        }
                        else if (Convert.ToString(mapping.MouseInput) == UtilityFunctions.GetStringValue(HardwareKeyType.Left))
                        {
                            btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_LeftScroll);
                        }
                        else if (Convert.ToString(mapping.DKMInput) == UtilityFunctions.GetStringValue(HardwareKeyType.Btn_4))
                        {
                            btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_4);
                        }
                        else if (Convert.ToString(mapping.DKMInput) == UtilityFunctions.GetStringValue(HardwareKeyType.Btn_5))
                        {
                            btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_5);
                        }
                    }
                    else
                    {
                        // With IsRightHanded true the keys trade places: LeftClick goes to
                        // Btn_RightClick and RightClick to Btn_LeftClick, Right goes to Btn_4 and
                        // Left to Btn_5, while DKM Btn_4 goes to Btn_RightScroll and DKM Btn_5 to
                        // Btn_LeftScroll. For example, a mapping with MouseInput LeftClick lands
                        // on Btn_LeftClick when IsRightHanded is false and on Btn_RightClick when
                        // it is true.
                        if (Convert.ToString(mapping.MouseInput) == UtilityFunctions.GetStringValue(HardwareKeyType.LeftClick))
                        {
                            btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_RightClick);
                        }
                        else if (Convert.ToString(mapping.MouseInput) == UtilityFunctions.GetStringValue(HardwareKeyType.RightClick))
                        {
                            btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_LeftClick);
                        }
                        else if (Convert.ToString(mapping.MouseInput) == UtilityFunctions.GetStringValue(HardwareKeyType.Right))
                        {
                            btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_4);
                        }
                        else if (Convert.ToString(mapping.MouseInput) == UtilityFunctions.GetStringValue(HardwareKeyType.Left))
                        {
                            btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_5);
                        }
                        else if (Convert.ToString(mapping.DKMInput) == UtilityFunctions.GetStringValue(HardwareKeyType.Btn_4))
                        {
                            btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_RightScroll);
                        }
                        else if (Convert.ToString(mapping.DKMInput) == UtilityFunctions.GetStringValue(HardwareKeyType.Btn_5))
                        {
                            btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_LeftScroll);
                        }
                    }

                    // This chain runs after the handedness chain whatever that chain found, and
                    // any match here overwrites btn_key. Middle, the two DPI inputs and DKM
                    // buttons 9 and 10 therefore map the same way for both values of
                    // IsRightHanded. For example, a mapping with MouseInput LeftClick and DKMInput
                    // Btn_9 first gets a click key above, then ends on Btn_9, because the
                    // MouseInput tests here fail and the DKM test for Btn_9 succeeds.
                    if (Convert.ToString(mapping.MouseInput) == UtilityFunctions.GetStringValue(HardwareKeyType.Middle))
                    {
                        btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_Scroll);
                    }
                    else if (Convert.ToString(mapping.MouseInput) == UtilityFunctions.GetStringValue(HardwareKeyType.DPI_UP))
                    {
                        btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_DPIUp);
                    }
                    else if (Convert.ToString(mapping.MouseInput) == UtilityFunctions.GetStringValue(HardwareKeyType.DPI_Down))
                    {
                        btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_DPIDwn);
                    }
                    else if (Convert.ToString(mapping.DKMInput) == UtilityFunctions.GetStringValue(HardwareKeyType.Btn_9))
                    {
                        btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_9);
                    }
                    else if (Convert.ToString(mapping.DKMInput) == UtilityFunctions.GetStringValue(HardwareKeyType.Btn_10))
                    {
                        btn_key = UtilityFunctions.GetStringValue(ButtonKeyType.Btn_10);
                    }

                    // Only the first button in this group with an equal ButtonKey is taken. When
                    // the group has no such button, nothing in the group changes for this mapping
                    // and the loop moves on to the next group.
                    ButtonModel buttonModel = btngrp.ButtonList.FirstOrDefault(item => item.ButtonKey.Equals(btn_key));
                    if (buttonModel != null)
                    {
                        // This resets the flag on every matched button, so a macro flag from an
                        // earlier load is cleared. Only the Macro branch below sets it back to
                        // true.
                        buttonModel.IsMacro = false;
                        // This extension check looks only at the mapping. The Macro branch further
                        // down computes the flag again from the macro first, so the value set here
                        // is the final one for every other mapping group and for every default
                        // mapping.
                        buttonModel.IsInvalidForOBM = !UtilityFunctions.IsValidExtension(mapping);

                        // This is looked up for every matched button, but only the default mouse
                        // path below selects it. When the button has no DEFAULT function, the
                        // whole default block is skipped. The button then keeps its previous label,
                        // model and selection, and the closing ToTitleCase only re-cases the old label.
                        AssignmentFunctions defaultAssignmentFunction = buttonModel.FunctionList.FirstOrDefault(fun => fun.FunctionKey.Equals("DEFAULT"));

                        // Default mappings take the short path below, which sets a label, picks a
                        // function and, for Sensitivity and Multimedia only, stores a
                        // DefaultModel. Every other mapping goes to the else branch, which handles
                        // each MappingGroup on its own and then sets IsMapped. The value tested
                        // here can change inside the loop, since the dual-mode CycleUp branch sets
                        // it to true on the mapping object itself.
                        if (mapping.IsDefault == true)
                        {
                            if (defaultAssignmentFunction != null)
                            {
                                // A default sensitivity mapping shows only a label. Its model is
                                // DefaultModel, so no X/Y stage is loaded, unlike the non-default
                                // sensitivity path. If the assignment is none of the six values,
                                // AssignmentValue keeps its previous text.
                                if (mapping.MappingGroup == MappingGroup.Sensitivity)
                                {
                                    if (mapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.Increase)
                                    {
                                        // These are the same six labels the non-default path uses,
                                        // but here CycleUp is labeled in dual mode too, because
                                        // the default path never reads IsDualMode.
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityIncrease);
                                    }
                                    else if (mapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.Decrease)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityDecrease);
                                    }
                                    else if (mapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.Toggle)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityToggle);
                                    }
                                    else if (mapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.CycleUp)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityCycleUp);
                                    }
                                    else if (mapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.Custom)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityCustom);
                                    }
                                    else if (mapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.CycleDown)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityCycleDown);
                                    }
                                    // This loop makes SENSITIVITY the only selected function: each
                                    // entry's flag becomes the result of comparing its key with
                                    // that text, so every other entry is cleared, and a list
                                    // without that key ends with nothing selected. The same
                                    // pattern selects the function on each later path that uses
                                    // such a loop.
                                    foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                    {
                                        fun.IsSelected = fun.FunctionKey.Equals("SENSITIVITY");
                                    }
                                    // A fresh DefaultModel replaces whatever model the button
                                    // held, so an X/Y stage loaded onto this button by an earlier
                                    // non-default mapping is dropped.
                                    buttonModel.ButtonAssignmentModel = new DefaultModel();
                                    // Assignment gets the same MouseFunction type the non-default
                                    // sensitivity path sets, although the model stored here
                                    // differs.
                                    buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.MouseFunction);
                                }
                                else if (mapping.MappingGroup == MappingGroup.Multimedia)
                                {
                                    // Only PrevTrack and NextTrack get a label on this path. Any
                                    // other multimedia value keeps the previous text. The
                                    // Assignment here is Default, not the MultiMedia type used on
                                    // the non-default path.
                                    if (mapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.PrevTrack)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.PreviousTrack);
                                    }
                                    else if (mapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.NextTrack)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.NextTrack);
                                    }
                                    // MULTIMEDIA becomes the only selected entry even when neither
                                    // label above was set, so the selection and the label can come
                                    // from different loads.
                                    foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                    {
                                        fun.IsSelected = fun.FunctionKey.Equals("MULTIMEDIA");
                                    }
                                    buttonModel.ButtonAssignmentModel = new DefaultModel();
                                    buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.Default);
                                }
                                else
                                {
                                    // The two plain ifs and the else-if chain that follows them
                                    // test different MouseAssignment values. For any one
                                    // assignment, at most one of them sets the label. A value
                                    // matching none of them leaves the previous text.
                                    defaultAssignmentFunction.IsSelected = true;
                                    // The DEFAULT entry was raised just above without clearing any
                                    // other entry, so a function flagged by an earlier load stays
                                    // flagged as well, and the focus restore after the loop copies
                                    // the first flagged entry it finds. Neither
                                    // ButtonAssignmentModel nor Assignment is set on this path, so
                                    // both keep their previous values. This path has no RightClick
                                    // test, unlike the non-default Mouse path, so a default
                                    // RightClick assignment keeps the previous label.
                                    if (mapping.MouseGroup.MouseAssignment == MouseAssignment.LFED)
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.LeftClick);
                                    if (mapping.MouseGroup.MouseAssignment == MouseAssignment.MiddleClickHold_LFED)
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.MiddleClick);

                                    // The wheel labels pair up as follows: Wheel_Rotate_Back shows
                                    // ScrollRight, Wheel_Rotate_Forward ScrollLeft,
                                    // Wheel_Press_Back_Forward ScrollDown, the two tilts their own
                                    // tilt labels, and Wheel_Rotate_No_Value ScrollUp. Since these
                                    // are branches of one else-if chain, only the first matching
                                    // branch writes the label.
                                    if (mapping.MouseGroup.MouseAssignment == MouseAssignment.Wheel_Rotate_Back)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollRight);
                                    }
                                    else if (mapping.MouseGroup.MouseAssignment == MouseAssignment.Wheel_Rotate_Forward)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollLeft);
                                    }
                                    else if (mapping.MouseGroup.MouseAssignment == MouseAssignment.Wheel_Press_Back_Forward)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollDown);
                                    }
                                    else if (mapping.MouseGroup.MouseAssignment == MouseAssignment.Wheel_Tilt_Right)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollTiltRight);
                                    }
                                    else if (mapping.MouseGroup.MouseAssignment == MouseAssignment.Wheel_Tilt_Left)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollTiltLeft);
                                    }
                                    else if (mapping.MouseGroup.MouseAssignment == MouseAssignment.Wheel_Rotate_No_Value)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollUp);
                                    }
                                    // On the default path, the back/forward label follows which
                                    // side input the mapping came from. LFED_RFED shows BackButton
                                    // only for DKM Btn_5, and ForwardButton otherwise. RFED_LFED
                                    // shows ForwardButton only for DKM Btn_4, and BackButton
                                    // otherwise. The non-default mouse path shows fixed labels
                                    // without looking at DKMInput.
                                    if (mapping.MouseGroup.MouseAssignment == MouseAssignment.LFED_RFED)
                                    {
                                        if (mapping.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.Btn_5))
                                        {
                                            buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.BackButton);
                                        }
                                        else
                                        {
                                            buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ForwardButton);
                                        }
                                    }
                                    else if (mapping.MouseGroup.MouseAssignment == MouseAssignment.RFED_LFED)
                                    {
                                        if (mapping.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.Btn_4))
                                        {
                                            buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ForwardButton);
                                        }
                                        else
                                        {
                                            buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.BackButton);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Outside dual mode the label chain covers six assignments. In dual
                            // mode the CycleUp test fails, no later test matches CycleUp, and the
                            // label is left as it was; that CycleUp mapping is then rewritten in
                            // the else branch further down.
                            if (mapping.MappingGroup == MappingGroup.Sensitivity)
                            {
                                if (mapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.Increase)
                                {
                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityIncrease);
                                }
                                else if (mapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.Decrease)
                                {
                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityDecrease);
                                }
                                else if (mapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.Toggle)
                                {
                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityToggle);
                                }
                                else if ((mapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.CycleUp) && (!objMouseVM.GetMouse.SelectedProfile.IsDualMode))
                                {
                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityCycleUp);
                                }
                                else if (mapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.Custom)
                                {
                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityCustom);
                                }
                                else if (mapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.CycleDown)
                                {
                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityCycleDown);
                                }
                                // Outside dual mode every sensitivity assignment, CycleUp
                                // included, gets a SensitivityModel and the SENSITIVITY function,
                                // and its label is title-cased at the end.
                                if (!objMouseVM.GetMouse.SelectedProfile.IsDualMode)
                                {
                                    foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                    {
                                        fun.IsSelected = fun.FunctionKey.Equals("SENSITIVITY");
                                    }
                                    // The stage is built fresh on each load from the mapping's
                                    // Independent flag and its X and Y values, each passed through
                                    // Convert.ToInt32, and the new model replaces any model the
                                    // button held, so nothing of an earlier stage survives.
                                    SensitivityModel sensitivityBtnModel = new SensitivityModel(false);
                                    sensitivityBtnModel.Stage.IsXYSensitivityEnabled = mapping.SensitivityGroup.Independent;
                                    sensitivityBtnModel.Stage.XValue = Convert.ToInt32(mapping.SensitivityGroup.X);
                                    sensitivityBtnModel.Stage.YValue = Convert.ToInt32(mapping.SensitivityGroup.Y);
                                    buttonModel.ButtonAssignmentModel = sensitivityBtnModel;
                                    buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.MouseFunction);
                                    // Re-casing runs after the label chain, so it applies to
                                    // whichever label was set, or to the old text when none of the
                                    // six tests matched.
                                    buttonModel.AssignmentValue = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(buttonModel.AssignmentValue);
                                }
                                else
                                {
                                    // In dual mode, every sensitivity assignment except CycleUp is
                                    // loaded exactly as above. CycleUp is turned into a default
                                    // mouse mapping in the else branch.
                                    if (mapping.SensitivityGroup.SensitivityAssignment != SensitivityAssignment.CycleUp)
                                    {
                                        foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                        {
                                            fun.IsSelected = fun.FunctionKey.Equals("SENSITIVITY");

                                        }
                                        SensitivityModel sensitivityBtnModel = new SensitivityModel(false);
                                        sensitivityBtnModel.Stage.IsXYSensitivityEnabled = mapping.SensitivityGroup.Independent;
                                        sensitivityBtnModel.Stage.XValue = Convert.ToInt32(mapping.SensitivityGroup.X);
                                        sensitivityBtnModel.Stage.YValue = Convert.ToInt32(mapping.SensitivityGroup.Y);
                                        buttonModel.ButtonAssignmentModel = sensitivityBtnModel;
                                        buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.MouseFunction);
                                        buttonModel.AssignmentValue = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(buttonModel.AssignmentValue);
                                    }
                                    else
                                    {
                                        // This writes to the mapping object taken from
                                        // objKeyMappingList, so the change outlives the call:
                                        // later button groups in this same loop, and every later
                                        // load, see a default Mouse mapping and take the default
                                        // path. Nothing here fills MouseGroup, so that path labels
                                        // the button from whatever MouseGroup the mapping already
                                        // carries, and the label chain above has left
                                        // AssignmentValue as it was.
                                        mapping.IsDefault = true;
                                        // IsMapped does not keep this value within the pass: the
                                        // group is switched to Mouse on the next line, so the
                                        // check after the group branches raises IsMapped again,
                                        // and the dual-mode check after that lowers it back.
                                        buttonModel.IsMapped = false;
                                        mapping.MappingGroup = MappingGroup.Mouse;
                                    }
                                }
                            }
                            else
                                if (mapping.MappingGroup == MappingGroup.Mouse)
                                {
                                    foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                    {
                                        fun.IsSelected = fun.FunctionKey.Equals("MOUSE FUNCTION");
                                    }
                                    // This path labels RightClick as well, which the default path
                                    // does not. The three plain ifs and the two chains below test
                                    // different MouseAssignment members, and a value that none of
                                    // them names keeps the previous label, which is still
                                    // title-cased at the end.
                                    if (mapping.MouseGroup.MouseAssignment == MouseAssignment.LFED)
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.LeftClick);
                                    if (mapping.MouseGroup.MouseAssignment == MouseAssignment.MiddleClickHold_LFED)
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.MiddleClick);
                                    if (mapping.MouseGroup.MouseAssignment == MouseAssignment.RightClick)
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.RightClick);

                                    // The wheel chain pairs assignments and labels exactly as on
                                    // the default path, ScrollRight for Wheel_Rotate_Back through
                                    // ScrollUp for Wheel_Rotate_No_Value.
                                    if (mapping.MouseGroup.MouseAssignment == MouseAssignment.Wheel_Rotate_Back)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollRight);
                                    }
                                    else if (mapping.MouseGroup.MouseAssignment == MouseAssignment.Wheel_Rotate_Forward)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollLeft);
                                    }
                                    else if (mapping.MouseGroup.MouseAssignment == MouseAssignment.Wheel_Press_Back_Forward)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollDown);
                                    }
                                    else if (mapping.MouseGroup.MouseAssignment == MouseAssignment.Wheel_Tilt_Right)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollTiltRight);
                                    }
                                    else if (mapping.MouseGroup.MouseAssignment == MouseAssignment.Wheel_Tilt_Left)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollTiltLeft);
                                    }
                                    else if (mapping.MouseGroup.MouseAssignment == MouseAssignment.Wheel_Rotate_No_Value)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollUp);
                                    }
                                    if (mapping.MouseGroup.MouseAssignment == MouseAssignment.LFED_RFED)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ForwardButton);
                                    }
                                    else if (mapping.MouseGroup.MouseAssignment == MouseAssignment.RFED_LFED)
                                    {
                                        buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.BackButton);
                                    }
                                    // Assignment is set, but ButtonAssignmentModel is left as it
                                    // was on this path, so the button keeps the model stored by
                                    // its previous assignment.
                                    buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.MouseClickAssignment);
                                    // Mouse turbo follows the mapping's IsTurbo flag.
                                    // KeysPerSecond is copied only when turbo is on, so for
                                    // example a mapping with IsTurbo false and KeysPerSecond 10
                                    // leaves TurboSpeed at whatever value the button had.
                                    buttonModel.TurboModeMouse.IsEnabled = mapping.MouseGroup.TurboMode.IsTurbo;
                                    if (buttonModel.TurboModeMouse.IsEnabled)
                                    {
                                        buttonModel.TurboModeMouse.TurboSpeed = mapping.MouseGroup.TurboMode.KeysPerSecond;
                                    }
                                    buttonModel.AssignmentValue = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(buttonModel.AssignmentValue);
                                }
                                else if (mapping.MappingGroup == MappingGroup.Default)
                                {
                                }
                                else if (mapping.MappingGroup == MappingGroup.WindowsShortcuts)
                                {
                                    // The switch has no default case, so a shortcut value that is
                                    // not listed keeps the button's previous label, which is then
                                    // title-cased below like any other.
                                    switch (mapping.WindowsShortcutGroup.WindowsShortcutAssignment)
                                    {
                                        case WindowsShortcutAssignment.Copy: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Copy); break;
                                        case WindowsShortcutAssignment.Cut: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Cut); break;
                                        case WindowsShortcutAssignment.Paste: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Paste); break;
                                        case WindowsShortcutAssignment.SelectAll: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.SelectAll); break;
                                        case WindowsShortcutAssignment.NumberKeypad0: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.NumberKeypad0); break;                                       
                                        case WindowsShortcutAssignment.NumberKeypad1: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.NumberKeypad1); break;
                                        case WindowsShortcutAssignment.NumberKeypad2: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.NumberKeypad2); break;
                                        case WindowsShortcutAssignment.NumberKeypad3: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.NumberKeypad3); break;
                                        case WindowsShortcutAssignment.NumberKeypad4: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.NumberKeypad4); break;
                                        case WindowsShortcutAssignment.NumberKeypad5: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.NumberKeypad5); break;
                                        case WindowsShortcutAssignment.NumberKeypad6: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.NumberKeypad6); break;
                                        case WindowsShortcutAssignment.NumberKeypad7: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.NumberKeypad7); break;
                                        case WindowsShortcutAssignment.NumberKeypad8: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.NumberKeypad8); break;
                                        case WindowsShortcutAssignment.NumberKeypad9: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.NumberKeypad9); break;
                                        case WindowsShortcutAssignment.NumberKeypadAddition: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.NumberKeypadAddition); break;
                                        case WindowsShortcutAssignment.NumberKeypadSubtraction: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.NumberKeypadSubtraction); break;
                                        case WindowsShortcutAssignment.NumberKeypadDecimal: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.NumberKeypadDecimal); break;
                                        case WindowsShortcutAssignment.NumberKeypadEquals: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.NumberKeypadEquals); break;
                                        case WindowsShortcutAssignment.F10: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.F10); break;
                                        case WindowsShortcutAssignment.F11: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.F11); break;
                                        case WindowsShortcutAssignment.F12: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.F12); break;
                                        case WindowsShortcutAssignment.Alt_F4: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.ALT_F4); break;
                                        case WindowsShortcutAssignment.Alt_Tab: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.ALT_TAB); break;
                                        case WindowsShortcutAssignment.Alt_Tab_Backward: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.ALT_TAB_BACKWARD); break;
                                        case WindowsShortcutAssignment.Alt_Tab_Forward: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.ALT_TAB_FORWARD); break;
                                        case WindowsShortcutAssignment.Alt_Tab_Menu: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.ALT_TAB_MENU); break;
                                        case WindowsShortcutAssignment.Alt_Shift_Tab: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Alt_Shift_Tab); break;
                                        case WindowsShortcutAssignment.Cursor_Size: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.CURSOR_SIZE); break;
                                        case WindowsShortcutAssignment.Collaborative_Translation: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Collaborative_Translation); break;
                                        case WindowsShortcutAssignment.Change_Keyboard_Language: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Change_Keyboard_Lanaguage); break;
                                        case WindowsShortcutAssignment.Change_Text_Writing_Direction: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Change_Text_Writing_Direction); break;
                                        case WindowsShortcutAssignment.Contrast_Change: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.CONTRAST_CHANGE); break;
                                        case WindowsShortcutAssignment.Previous_Input_Language: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Previous_Input_Language); break;
                                        case WindowsShortcutAssignment.Paste_As_Plain_Text: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Paste_As_Plain_Text); break;
                                        case WindowsShortcutAssignment.Paste_Special: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Paste_Special); break;
                                        case WindowsShortcutAssignment.Redo: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Redo); break;
                                        case WindowsShortcutAssignment.Undo: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Undo); break;
                                        case WindowsShortcutAssignment.VK_Enter: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Enter); break;
                                        case WindowsShortcutAssignment.VK_Space: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Space); break;
                                    }
                                    foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                    {
                                        fun.IsSelected = fun.FunctionKey.Equals("WINDOWS SHORTCUTS");
                                    }
                                    // WindowsShortcutsModel is created without any value from the
                                    // mapping, so the chosen shortcut shows only through the label
                                    // and the Assignment type.
                                    buttonModel.ButtonAssignmentModel = new WindowsShortcutsModel();
                                    buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.WindowsShortcut);
                                    buttonModel.AssignmentValue = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(buttonModel.AssignmentValue);
                                }
                                else if (mapping.MappingGroup == MappingGroup.Windows8Charms)
                                {
                                    // Charms work like shortcuts: a value that is not listed keeps
                                    // the previous label. Unlike shortcuts, the charm label is not
                                    // title-cased afterwards.
                                    switch (mapping.Windows8CharmsGroup.Windows8CharmsAssignment)
                                    {
                                        case Windows8CharmsAssignment.Search: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Search); break;
                                        case Windows8CharmsAssignment.Share: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Share); break;
                                        case Windows8CharmsAssignment.Send: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Send); break;
                                        case Windows8CharmsAssignment.Start: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Start); break;
                                        case Windows8CharmsAssignment.Devices: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Devices); break;
                                        case Windows8CharmsAssignment.Connect: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Connect); break;
                                        case Windows8CharmsAssignment.ProjectSetting: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.ProjectSetting); break;
                                        case Windows8CharmsAssignment.MetroHome: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.MetroHome); break;
                                        case Windows8CharmsAssignment.SwitchApps: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.SwitchApps); break;
                                        case Windows8CharmsAssignment.SystemMenu: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.SystemMenu); break;
                                        case Windows8CharmsAssignment.CloseApp: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.CloseApp); break;
                                        case Windows8CharmsAssignment.CurrentAppNext: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.CurrentAppNext); break;
                                        case Windows8CharmsAssignment.CurrentAppPrevious: buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.CurrentAppPrevious); break;
                                    }
                                    foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                    {
                                        fun.IsSelected = fun.FunctionKey.Equals("WINDOWS 8 CHARMS");
                                    }
                                    buttonModel.ButtonAssignmentModel = new Windows8CharmsModel();
                                    buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.WindowsCharms);
                                }
                                else if (mapping.MappingGroup == MappingGroup.InterDevice)
                                {
                                    // InterDevice sets Assignment to LightSync before selecting
                                    // the INTER-DEVICE entry, and its label is never title-cased.
                                    buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.LightSync);
                                    foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                    {
                                        fun.IsSelected = fun.FunctionKey.Equals("INTER-DEVICE");
                                    }
                                    // A fresh InterdeviceModel gets the mapped device's PID and
                                    // EID on SelectedDevice.Device and is marked as mapped. The
                                    // switch below adds the option and action, and the model is
                                    // stored on the button only after that switch.
                                    InterdeviceModel functionModel = new InterdeviceModel(false);
                                    functionModel.SelectedDevice.Device.Product_ID = mapping.InterDeviceGroup.PID;
                                    functionModel.SelectedDevice.Device.Edition_ID = mapping.InterDeviceGroup.EID;
                                    functionModel.IsSelectedDeviceMapped = true;
                                    // A device counts as connected only when one plugged device
                                    // matches both Product_ID and Edition_ID. The flag is only
                                    // ever raised in this method, so when the device is found,
                                    // IsInterDeviceNotConnected keeps whatever value it already
                                    // had.
                                    if (ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.Where(item => item.Product_ID == mapping.InterDeviceGroup.PID
                                                             && item.Edition_ID == mapping.InterDeviceGroup.EID).ToList().Count == 0)
                                    {
                                        buttonModel.IsInterDeviceNotConnected = true;
                                    }

                                    // There is no default case: an InterDeviceType that is not
                                    // listed leaves SelectedOption as the new model has it and the
                                    // label unchanged, but the model still replaces the button's
                                    // model after the switch.
                                    switch (mapping.InterDeviceGroup.InterDeviceType)
                                    {
                                        case InterDeviceType.Sensitivity:
                                            // TryFindResource gives null for a key it cannot find,
                                            // and ToString on null throws, so each
                                            // INTERDEVICE_OPTION_ resource key read in this switch
                                            // must exist in the application's resources.
                                            functionModel.SelectedOption = new InterdeviceOptions() { Option = Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString() };
                                            switch (mapping.InterDeviceGroup.SensitivityGroup.SensitivityAssignment)
                                            {
                                                // Only Custom, which save writes with X and Y,
                                                // copies the X/Y stage into
                                                // ObjSensitivityModel. The other five assignments
                                                // set just the label, and any value not listed
                                                // leaves the label unchanged.
                                                case SensitivityAssignment.Custom:
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityCustom);
                                                    functionModel.ObjSensitivityModel.Stage.IsXYSensitivityEnabled = mapping.InterDeviceGroup.SensitivityGroup.Independent;
                                                    functionModel.ObjSensitivityModel.Stage.XValue = Convert.ToInt32(mapping.InterDeviceGroup.SensitivityGroup.X);
                                                    functionModel.ObjSensitivityModel.Stage.YValue = Convert.ToInt32(mapping.InterDeviceGroup.SensitivityGroup.Y);
                                                    break;
                                                case SensitivityAssignment.CycleDown:
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityCycleDown);
                                                    break;
                                                case SensitivityAssignment.Increase:
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityIncrease);
                                                    break;
                                                case SensitivityAssignment.Toggle:
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityToggle);
                                                    break;
                                                case SensitivityAssignment.CycleUp:
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityCycleUp);
                                                    break;
                                                case SensitivityAssignment.Decrease:
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.SensitivityDecrease);
                                                    break;
                                            }
                                            break;
                                        // SelectedProfile takes the mapping's ProfileGroup and the
                                        // action is fixed to SwitchBaseProfile. The label is
                                        // literal text plus the profile name: a profile named Work
                                        // gives "Switch Profile Work", and with a found light pack
                                        // named Blue it becomes "Switch Profile Work , Blue".
                                        case InterDeviceType.SwitchProfile:
                                            functionModel.SelectedOption = new InterdeviceOptions() { Option = Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString() };
                                            functionModel.SelectedProfile = mapping.InterDeviceGroup.ProfileGroup;
                                            functionModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SwitchBaseProfile;
                                            buttonModel.AssignmentValue = "Switch Profile " + mapping.InterDeviceGroup.ProfileGroup.Name;
                                            // Guid.Empty means no light pack. A non-empty Guid
                                            // that no entry in objLightPacks carries is skipped as
                                            // well, so the label ends after the profile name; if
                                            // several entries share the Guid, the first one gives
                                            // both the model's pack and the appended name.
                                            if (mapping.InterDeviceGroup.LightpackGuid != System.Guid.Empty)
                                            {
                                                if(objLightPacks.Where(item=>item.Guid == mapping.InterDeviceGroup.LightpackGuid).Count()>0)
                                                {
                                                    functionModel.SelectedLightPac = objLightPacks.Where(item => item.Guid == mapping.InterDeviceGroup.LightpackGuid).FirstOrDefault();
                                                    buttonModel.AssignmentValue = buttonModel.AssignmentValue + " , " + objLightPacks.Where(item => item.Guid == mapping.InterDeviceGroup.LightpackGuid).FirstOrDefault().Name;
                                                }
                                            }
                                            break;
                                        // SwitchLightPack is handled the same way as
                                        // SwitchProfile: the same SWITCHPROFILE option resource,
                                        // the SwitchBaseProfile action, the same label text and
                                        // the same light pack lookup.
                                        case InterDeviceType.SwitchLightPack:
                                            functionModel.SelectedOption = new InterdeviceOptions() { Option = Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString() };
                                            functionModel.SelectedProfile = mapping.InterDeviceGroup.ProfileGroup;
                                            functionModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SwitchBaseProfile;
                                            buttonModel.AssignmentValue = "Switch Profile " + mapping.InterDeviceGroup.ProfileGroup.Name;
                                            if (mapping.InterDeviceGroup.LightpackGuid != System.Guid.Empty)
                                            {
                                                if (objLightPacks.Where(item => item.Guid == mapping.InterDeviceGroup.LightpackGuid).Count() > 0)
                                                {
                                                    functionModel.SelectedLightPac = objLightPacks.Where(item => item.Guid == mapping.InterDeviceGroup.LightpackGuid).FirstOrDefault();
                                                    buttonModel.AssignmentValue = buttonModel.AssignmentValue + " , " + objLightPacks.Where(item => item.Guid == mapping.InterDeviceGroup.LightpackGuid).FirstOrDefault().Name;
                                                }
                                            }
                                            break;
                                        case InterDeviceType.ProfileNavigation:
                                            functionModel.SelectedOption = new InterdeviceOptions() { Option = Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString() };
                                            // Only these four navigation values set an action and
                                            // a label. Any other value keeps the previous label
                                            // and leaves SelectedProfileAction as the new model
                                            // starts it.
                                            switch (mapping.InterDeviceGroup.ProfileNavigationGroup.ProfileNavigationAssignment)
                                            {
                                                case ProfileNavigationAssignment.NextProfile:
                                                    functionModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.NextProfile;
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.NextProfile);
                                                    break;
                                                case ProfileNavigationAssignment.PreviousProfile:
                                                    functionModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.PreviousProfile;
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.PreviousProfile);
                                                    break;
                                                case ProfileNavigationAssignment.CycleDown:
                                                    functionModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.CycleDown;
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.CycleDown);
                                                    break;
                                                case ProfileNavigationAssignment.CycleUp:
                                                    functionModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.CycleUp;
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.CycleUp);
                                                    break;
                                            }
                                            break;
                                        case InterDeviceType.Keymap:
                                            functionModel.SelectedOption = new InterdeviceOptions() { Option = Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString() };
                                            // NextKeyMapping and SwitchKeyMapping both build a
                                            // Keymapping carrying only the Id, and show "Switch
                                            // Keymap " plus the stored name, with the pack name
                                            // appended as for SwitchProfile. NextKeyMap, PreviousKeyMapping,
                                            // CycleDown and CycleUp only set a navigation action
                                            // and its localized label.
                                            switch (mapping.InterDeviceGroup.KeymapGroup.KeymapAssignmentType)
                                            {
                                                case KeymapAssignmentType.NextKeyMapping:
                                                    // The Keymapping object carries only the Id from the
                                                    // mapping; the stored keymap name appears only in
                                                    // the label text.
                                                    functionModel.SelectedKeyMappingProfile = new Keymapping();
                                                    functionModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SwitchKeymapping;
                                                    functionModel.SelectedKeyMappingProfile.Id = mapping.InterDeviceGroup.KeymapGroup.Id;
                                                    buttonModel.AssignmentValue = "Switch Keymap " + mapping.InterDeviceGroup.KeymapGroup.Name;
                                                    if (mapping.InterDeviceGroup.KeymapGroup.LightpackGuid != System.Guid.Empty)
                                                    {
                                                        if (objLightPacks.Where(item => item.Guid == mapping.InterDeviceGroup.KeymapGroup.LightpackGuid).Count() > 0)
                                                        {
                                                            functionModel.SelectedLightPac = objLightPacks.Where(item => item.Guid == mapping.InterDeviceGroup.KeymapGroup.LightpackGuid).FirstOrDefault();
                                                            buttonModel.AssignmentValue = buttonModel.AssignmentValue + " , " + objLightPacks.Where(item => item.Guid == mapping.InterDeviceGroup.KeymapGroup.LightpackGuid).FirstOrDefault().Name;
                                                        }
                                                    }
                                                    break;
                                                case KeymapAssignmentType.SwitchKeyMapping:
                                                    functionModel.SelectedKeyMappingProfile = new Keymapping();
                                                    functionModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SwitchKeymapping;
                                                    functionModel.SelectedKeyMappingProfile.Id = mapping.InterDeviceGroup.KeymapGroup.Id;
                                                    buttonModel.AssignmentValue = "Switch Keymap " + mapping.InterDeviceGroup.KeymapGroup.Name;
                                                    if (mapping.InterDeviceGroup.KeymapGroup.LightpackGuid != System.Guid.Empty)
                                                    {
                                                        if (objLightPacks.Where(item => item.Guid == mapping.InterDeviceGroup.KeymapGroup.LightpackGuid).Count() > 0)
                                                        {
                                                            functionModel.SelectedLightPac = objLightPacks.Where(item => item.Guid == mapping.InterDeviceGroup.KeymapGroup.LightpackGuid).FirstOrDefault();
                                                            buttonModel.AssignmentValue = buttonModel.AssignmentValue + " , " + objLightPacks.Where(item => item.Guid == mapping.InterDeviceGroup.KeymapGroup.LightpackGuid).FirstOrDefault().Name;
                                                        }
                                                    }
                                                    break;
                                                case KeymapAssignmentType.NextKeyMap:
                                                    // The four navigation cases set only an action and
                                                    // its localized label, so SelectedKeyMappingProfile
                                                    // stays as the new model left it and no light pack
                                                    // is looked up.
                                                    functionModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.NextKeyMapping;
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.NextKeyMapping);
                                                    break;
                                                case KeymapAssignmentType.PreviousKeyMapping:
                                                    functionModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.PreviousKeyMapping;
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.PreviousKeyMapping);
                                                    break;
                                                case KeymapAssignmentType.CycleDown:
                                                    functionModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.CycleDownKeyMapping;
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.CycleDownKeyMapping);
                                                    break;
                                                case KeymapAssignmentType.CycleUp:
                                                    functionModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.CycleUpKeyMapping;
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.CycleUpKeyMapping);
                                                    break;
                                            }
                                            break;
                                    }
                                    // The model goes onto the button after the type switch
                                    // whatever the type was, replacing the model from the previous
                                    // assignment.
                                    buttonModel.ButtonAssignmentModel = functionModel;
                                }
                                else
                                    if (mapping.MappingGroup == MappingGroup.Text)
                                    {
                                        // Text mappings show the stored text as the label, as is
                                        // and never title-cased, and get a fresh TextFunctionModel
                                        // that holds nothing from the mapping.
                                        TextFunctionModel functionModel = new TextFunctionModel();
                                        foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                        {
                                            fun.IsSelected = fun.FunctionKey.Equals("TEXT FUNCTION");
                                        }
                                        buttonModel.AssignmentValue = mapping.TextBlockGroup.Text;
                                        buttonModel.ButtonAssignmentModel = functionModel;
                                        buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.TextMode);
                                    }
                                    else
                                        if (mapping.MappingGroup == MappingGroup.ProfileNavigation || mapping.MappingGroup == MappingGroup.SwitchProfile || mapping.MappingGroup == MappingGroup.UpDown_SwitchProfile)
                                        {
                                            // ProfileNavigation, SwitchProfile and
                                            // UpDown_SwitchProfile share this one handler, which
                                            // reads both ProfileGroup and ProfileNavigationGroup
                                            // whichever of the three the mapping is.
                                            buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.SwitchProfile);
                                            foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                            {
                                                fun.IsSelected = fun.FunctionKey.Equals("SWITCH PROFILE");
                                            }

                                            SwitchProfileModel switchProfileModel = new SwitchProfileModel();
                                            switchProfileModel.SelectedProfile = mapping.ProfileGroup;
                                            // With a non-empty ProfileId, the action is a
                                            // base-profile switch and the label is the profile
                                            // name; the navigation switch below can then overwrite
                                            // both.
                                            if (switchProfileModel.SelectedProfile.ProfileId != System.Guid.Empty)
                                            {
                                                switchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SwitchBaseProfile;
                                                buttonModel.AssignmentValue = switchProfileModel.SelectedProfile.Name;
                                            }
                                            // When the navigation assignment is one of these four,
                                            // it wins over the profile set above. For example, a
                                            // mapping with profile Work and NextProfile ends with
                                            // action NextProfile and the localized next-profile
                                            // label. Any other navigation value leaves the profile
                                            // choice in place.
                                            switch (mapping.ProfileNavigationGroup.ProfileNavigationAssignment)
                                            {
                                                case ProfileNavigationAssignment.NextProfile:
                                                    switchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.NextProfile;
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.NextProfile);
                                                    break;
                                                case ProfileNavigationAssignment.PreviousProfile:
                                                    switchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.PreviousProfile;
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.PreviousProfile);
                                                    break;
                                                case ProfileNavigationAssignment.CycleDown:
                                                    switchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.CycleDown;
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.CycleDown);
                                                    break;
                                                case ProfileNavigationAssignment.CycleUp:
                                                    switchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.CycleUp;
                                                    buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.CycleUp);
                                                    break;
                                            }
                                            // A found pack sets SwitchLightpacsProfile and appends
                                            // " , " plus its name to whichever label was chosen
                                            // above. A pack Guid that is empty or not in
                                            // objLightPacks leaves both the flag and the label
                                            // alone.
                                            if (mapping.LightpacGroup.Guid != System.Guid.Empty)
                                            {
                                                if (objLightPacks.Where(item => item.Guid == mapping.LightpacGroup.Guid).Count() > 0)
                                                {
                                                    switchProfileModel.SwitchLightpacsProfile = true;
                                                    switchProfileModel.SelectedLightPac = objLightPacks.Where(item=>item.Guid == mapping.LightpacGroup.Guid).FirstOrDefault();
                                                    buttonModel.AssignmentValue  = buttonModel.AssignmentValue + " , " + objLightPacks.Where(item => item.Guid == mapping.LightpacGroup.Guid).FirstOrDefault().Name;
                                                }
                                            }
                                            buttonModel.ButtonAssignmentModel = switchProfileModel;
                                        }
                                        else
                                            if (mapping.MappingGroup == MappingGroup.SwitchLightPack)
                                            {
                                                // A SwitchLightPack mapping is labeled with the pack
                                                // name stored on the mapping itself. Unlike the
                                                // profile paths, objLightPacks is not consulted
                                                // here, and a fresh SwitchLightingModel holds
                                                // nothing from the mapping.
                                                buttonModel.AssignmentValue = mapping.LightpacGroup.Name;
                                                foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                                {
                                                    fun.IsSelected = fun.FunctionKey.Equals("SWITCH LIGHTING");
                                                }
                                                buttonModel.ButtonAssignmentModel = new SwitchLightingModel();
                                                buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.SwitchLightingEffects);
                                            }
                                            else
                                                if (mapping.MappingGroup == MappingGroup.Macro)
                                                {
                                                    // A deleted macro no longer resolves and leaves the
                                                    // name empty.
                                                    Macro macro = objMacroClient.Get(mapping.MacroGroup.Id);
                                                    buttonModel.AssignmentValue = macro?.Name ?? string.Empty;
                                                    foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                                    {
                                                        fun.IsSelected = fun.FunctionKey.Equals("MACRO");
                                                    }
                                                    // The model gets RepeatCount and the playback
                                                    // option's integer value as its Id; the switch below
                                                    // then fills the option's text from the same value.
                                                    MacrosConfigrationModel macroModel = new MacrosConfigrationModel() { RepeatCount = mapping.MacroGroup.RepeatCount };
                                                    macroModel.SelectedPlybackOption.Id = (int)mapping.MacroGroup.MacroPlaybackOption;
                                                    // Option gets the playback enum's string value from
                                                    // GetStringValue, not a localized label. A value
                                                    // that is not listed keeps the Option text the new
                                                    // model starts with, while its Id is still set
                                                    // above.
                                                    switch (mapping.MacroGroup.MacroPlaybackOption)
                                                    {
                                                        case MacroPlaybackOption.NormalPlayback:
                                                            macroModel.SelectedPlybackOption.Option = UtilityFunctions.GetStringValue(PlayBackOptionsEnum.NormalPlayback);
                                                            break;
                                                        case MacroPlaybackOption.ComboClick:
                                                            macroModel.SelectedPlybackOption.Option = UtilityFunctions.GetStringValue(PlayBackOptionsEnum.ComboClick);
                                                            break;
                                                        case MacroPlaybackOption.RepeatWhileHold:
                                                            macroModel.SelectedPlybackOption.Option = UtilityFunctions.GetStringValue(PlayBackOptionsEnum.RepeatWhileHold);
                                                            break;
                                                        case MacroPlaybackOption.ToggleRepeat:
                                                            macroModel.SelectedPlybackOption.Option = UtilityFunctions.GetStringValue(PlayBackOptionsEnum.ToggleRepeat);
                                                            break;
                                                        case MacroPlaybackOption.RepeatUntilStop:
                                                            macroModel.SelectedPlybackOption.Option = UtilityFunctions.GetStringValue(PlayBackOptionsEnum.RepeatUntilStop);
                                                            break;
                                                    }
                                                    UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                                                    // This is the only place IsMacro becomes true, after
                                                    // the reset before the mapping branches.
                                                    buttonModel.IsMacro = true;
                                                    // The button is invalid for OBM if the macro fails
                                                    // IsValid. Only when the macro passes is the mapping
                                                    // checked with IsValidExtension. This overwrites the
                                                    // value computed before the mapping branches.
                                                    buttonModel.IsInvalidForOBM = !UtilityFunctions.IsValid(macro);
                                                    if (!buttonModel.IsInvalidForOBM)
                                                        buttonModel.IsInvalidForOBM = !UtilityFunctions.IsValidExtension(mapping);
                                                    buttonModel.ButtonAssignmentModel = macroModel;
                                                    // Assignment is set last, after the model; the macro
                                                    // name shown in the label is not title-cased.
                                                    buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.RunMacros);
                                                }
                                                else
                                                    if (mapping.MappingGroup == MappingGroup.Multimedia)
                                                    {
                                                        // There is no default case, so a multimedia value
                                                        // that is not listed keeps the previous label. None
                                                        // of these labels is title-cased afterwards.
                                                        switch (mapping.MultimediaGroup.MultimediaAssignment)
                                                        {
                                                            case MultimediaAssignment.Stop:
                                                                buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.Stop);
                                                                break;
                                                            case MultimediaAssignment.PlayPause:
                                                                buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.PlayPause);
                                                                break;
                                                            case MultimediaAssignment.Open:
                                                                buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.Open);
                                                                break;
                                                            case MultimediaAssignment.Close:
                                                                buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.Close);
                                                                break;
                                                            case MultimediaAssignment.EjectDisk: 
                                                                buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.EjectDisk);
                                                                break;
                                                            case MultimediaAssignment.VolumeUp:
                                                                buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.VolumeUp);
                                                                break;
                                                            case MultimediaAssignment.VolumeDown:
                                                                buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.VolumeDown);
                                                                break;
                                                            // Default and NextOrPrev fall through to one case
                                                            // and share the Nomediaall label.
                                                            case MultimediaAssignment.Default:
                                                            case MultimediaAssignment.NextOrPrev:
                                                                buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.Nomediaall);
                                                                break;
                                                            case MultimediaAssignment.PrevTrack:
                                                                buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.PreviousTrack);
                                                                break;
                                                            case MultimediaAssignment.NextTrack:
                                                                buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.NextTrack);
                                                                break;
                                                            case MultimediaAssignment.Pause:
                                                                buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.PAUSE);
                                                                break;
                                                            case MultimediaAssignment.Mute:
                                                                buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.MUTE);
                                                                break;
                                                            case MultimediaAssignment.MyComputer:
                                                                buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.MY_COMPUTER);
                                                                break;
                                                            case MultimediaAssignment.Email:
                                                                buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.EMAIL);
                                                                break;
                                                            case MultimediaAssignment.Calculator:
                                                                buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.CALCULATOR);
                                                                break;
                                                        }
                                                        foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                                        {
                                                            fun.IsSelected = fun.FunctionKey.Equals("MULTIMEDIA");
                                                        }
                                                        buttonModel.ButtonAssignmentModel = new MultimediaModel();
                                                        buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.MultiMedia);
                                                    }
                                                    else if (mapping.MappingGroup == MappingGroup.Key)
                                                    {
                                                        string scancodeToSendKey = string.Empty;
                                                        // Without a KeyGroup the key text stays empty, so
                                                        // the label becomes empty, the same empty text is
                                                        // passed to _keyboardFunctionCommon, and keyboard
                                                        // turbo is turned off below.
                                                        if ((mapping.KeyGroup != null))
                                                        {
                                                            // The label is the modifier name with the key name
                                                            // appended straight after it; no separator is added
                                                            // here. The key name comes from the scancode, from
                                                            // whether the modifier carries the Extended flag,
                                                            // and from the current device's layout.
                                                            scancodeToSendKey = RzKeyConverter.GetRzModifierName((int)mapping.KeyGroup.KeyAssignment.Modifier);
                                                            scancodeToSendKey = scancodeToSendKey +
                                                                                _keyLib.GetKeyName(
                                                                                    mapping.KeyGroup.KeyAssignment.Scancode,
                                                                                    mapping.KeyGroup.KeyAssignment.Modifier
                                                                                        .HasFlag(Modifier.Extended),
                                                                                    ApplicationSetting
                                                                                        .GetApplicationSettingInstance().CurrentDevice.Layout);
                                                        }

                                                        buttonModel.AssignmentValue = scancodeToSendKey;
                                                        // The same key text and the button's key are handed
                                                        // to _keyboardFunctionCommon after AssignmentValue
                                                        // is set.
                                                        _keyboardFunctionCommon.SetKeyboardFunctionAssignmentValue(mapping, scancodeToSendKey, buttonModel.ButtonKey);
                                                        foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                                        {
                                                            fun.IsSelected = fun.FunctionKey.Equals("KEYBOARD FUNCTION");
                                                        }
                                                        buttonModel.ButtonAssignmentModel = new KeyboardFunctionModel();
                                                        buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.KeyboardFunction);

                                                        // As with mouse turbo, the speed is copied
                                                        // only when turbo is on. Otherwise the earlier speed
                                                        // stays on the button.
                                                        buttonModel.TurboModeKeyboard.IsEnabled = mapping.KeyGroup != null && mapping.KeyGroup.TurboMode.IsTurbo;

                                                        if (buttonModel.TurboModeKeyboard.IsEnabled)
                                                        {
                                                            buttonModel.TurboModeKeyboard.TurboSpeed = mapping.KeyGroup.TurboMode.KeysPerSecond;
                                                        }
                                                    }
                                                    else
                                                        if (mapping.MappingGroup == MappingGroup.DM_Disable)
                                                        {
                                                            // Disable shows its localized label with a
                                                            // DisableModel; nothing from the mapping beyond its
                                                            // group is read.
                                                            buttonModel.AssignmentValue = UtilityFunctions.GetLocalizedValue(DisableAssignmentType.Disable);
                                                            foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                                            {
                                                                fun.IsSelected = fun.FunctionKey.Equals("DISABLE");
                                                            }
                                                            buttonModel.ButtonAssignmentModel = new DisableModel();
                                                            buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.DisableMode);
                                                        }
                                                        else
                                                            if (mapping.MappingGroup == MappingGroup.LaunchProgram)
                                                            {
                                                                // The program model starts fresh, and at most one of
                                                                // its SelectedProgram or SelectedWebsite flags is
                                                                // raised below.
                                                                LaunchProgramsModel functionModel = new LaunchProgramsModel();
                                                                // Path is tested before Url, so a mapping with both
                                                                // shows the program. When both are empty, the label
                                                                // keeps its previous text and neither
                                                                // SelectedProgram nor SelectedWebsite is raised.
                                                                if (mapping.LaunchGroup.Path != "")
                                                                {
                                                                    // The label is the last segment after splitting on
                                                                    // backslashes. For example, C:\Tools\app.exe shows
                                                                    // app.exe, a path without a backslash shows whole,
                                                                    // and a path ending in a backslash gives an empty
                                                                    // label.
                                                                    buttonModel.AssignmentValue = mapping.LaunchGroup.Path.Split('\\')[mapping.LaunchGroup.Path.Split('\\').Length - 1];
                                                                    functionModel.SelectedProgram = true;
                                                                }
                                                                else if (mapping.LaunchGroup.Url != "")
                                                                {
                                                                    buttonModel.AssignmentValue = mapping.LaunchGroup.Url;
                                                                    functionModel.SelectedWebsite = true;
                                                                }
                                                                foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                                                {
                                                                    fun.IsSelected = fun.FunctionKey.Equals("LAUNCH PROGRAM");
                                                                }
                                                                buttonModel.ButtonAssignmentModel = functionModel;
                                                                buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.LaunchProgram);
                                                            }
                                                            else
                                                                if (mapping.MappingGroup == MappingGroup.Hypershift)
                                                                {
                                                                    // The label comes from GetStringValue, not
                                                                    // GetLocalizedValue, so it is the Hypershift value's
                                                                    // string as is, and it is not title-cased.
                                                                    buttonModel.AssignmentValue = UtilityFunctions.GetStringValue(HyperShiftAssignmentType.Hypershift);
                                                                    foreach (AssignmentFunctions fun in buttonModel.FunctionList)
                                                                    {
                                                                        // Every entry but IXTELIN HYPERSHIFT is cleared and
                                                                        // that entry is selected. In dual mode it also
                                                                        // disables the button. IsDisabled is only ever
                                                                        // raised in this method, and only when the function
                                                                        // list holds that entry.
                                                                        if (fun.FunctionKey != "IXTELIN HYPERSHIFT")
                                                                        {
                                                                            fun.IsSelected = false;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (objMouseVM.GetMouse.SelectedProfile.IsDualMode)
                                                                            {
                                                                                buttonModel.IsDisabled = true;
                                                                            }
                                                                            fun.IsSelected = true;

                                                                        }
                                                                    }
                                                                    // The Hypershift button gets a fresh HypershiftModel
                                                                    // and the ActivateHyperShift assignment type.
                                                                    buttonModel.ButtonAssignmentModel = new HypershiftModel();
                                                                    buttonModel.Assignment = UtilityFunctions.GetStringValue(AssignmentType.ActivateHyperShift);
                                                                }
                                if (mapping.MappingGroup != MappingGroup.Default)
                                {
                                    // IsMapped is only raised here. It is lowered only for dual-mode
                                    // CycleUp. A mapping in the Default group, and every IsDefault
                                    // mapping, leaves it at the value it had before this call.
                                    buttonModel.IsMapped = true;
                                }

                                // This must follow the IsMapped raise above: a rewritten CycleUp
                                // mapping is now in the Mouse group, so it was just marked as
                                // mapped, and this check lowers it again. The test reads
                                // SensitivityGroup whatever the mapping group is, so in dual mode
                                // any mapping whose SensitivityGroup holds CycleUp ends unmapped.
                                if (objMouseVM.GetMouse.SelectedProfile.IsDualMode)
                                {
                                    if (mapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.CycleUp)
                                    {
                                        buttonModel.IsMapped = false;
                                    }
                                }
                        }
                        // This runs for every IsDefault mapping, including a rewritten CycleUp one.
                        // AssignmentValue must not be null here, or ToLower throws. Lower-casing
                        // first matters because TextInfo.ToTitleCase leaves words that are wholly
                        // upper case untouched. For example, "VOLUME UP" stays "VOLUME UP", while
                        // "volume up" becomes "Volume Up". The non-default branches call
                        // ToTitleCase without ToLower, so an all-caps label there keeps its
                        // capitals. Casing rules come from the current thread culture, so the
                        // result can differ between cultures.
                        if (mapping.IsDefault == true)
                        {
                            buttonModel.AssignmentValue = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(buttonModel.AssignmentValue.ToLower());
                        }
                    }
                }
            }

            // After all mappings, the button held in lastSelectedButtonModel is focused again in
            // each group that has a button with its key.
            if (lastSelectedButtonModel != null)
            {
                foreach (ButtonGroup btngrp in objMouseVM.GetMouse.SelectedProfile.GetSetButtonGroup)
                {
                    // The saved button is matched by ButtonKey only, so a button in the current
                    // lists with the same key takes over its focus and function selection even
                    // when it is a different object.
                    ButtonModel btnModel = btngrp.ButtonList.FirstOrDefault(item => item.ButtonKey.Equals(lastSelectedButtonModel.ButtonKey));
                    if (btnModel != null)
                    {
                        // IsFocused is raised here, and this method never lowers it on any other
                        // button.
                        btnModel.IsFocused = true;
                        // ItemsSource is set once per matching group, so when several groups hold
                        // the key, the function list of the last such group is the one shown.
                        ButtonAssignmentFunctions.ItemsSource = btnModel.FunctionList;
                        // The first selected entry of the saved button's own list is copied onto
                        // the matched button by key, overriding the selection the mapping loop
                        // just made. If the saved button has no selected entry, the loop's
                        // selection stays.
                        AssignmentFunctions selectedFunction = lastSelectedButtonModel.FunctionList.FirstOrDefault(item => item.IsSelected == true);
                        if (selectedFunction != null)
                        {
                            foreach (AssignmentFunctions fun in btnModel.FunctionList)
                            {
                                // If the saved entry's key is missing from the matched button's
                                // list, every entry there ends cleared.
                                fun.IsSelected = fun.FunctionKey == selectedFunction.FunctionKey;
                            }
                        }
                    }
                }
            }

            // Only the base layer reloads the top view; both layers then set the first group's
            // image to topViewImage, so GetSetButtonGroup needs at least one group here.
            if (objMouseVM.GetMouse.SelectedProfile != null)
            {
                if(!isHyperShift)
                    Dispatcher.Invoke((Action)delegate
                    {
                        // Dispatcher.Invoke runs LoadTopView on the control's dispatcher thread
                        // and waits for it to finish, so the top view is loaded before the image
                        // line below runs.
                        LoadTopView();
                    }); 
                objMouseVM.GetMouse.SelectedProfile.GetSetButtonGroup[0].GroupImage = topViewImage;
            }
        }

        /// <summary>
        /// Shows the top view of the mouse with the current assignments, as picking the top-view
        /// group in the button list does.
        /// </summary>
        private void LoadTopView()
        {
            // The top-view control is placed into PluginViewContent before its assignments are
            // bound, replacing whatever view the content host showed.
            PluginViewContent.Content = objMouseTopViewControl;
            // Binding runs only after the control is in the content host, so it works on the
            // control that is now displayed.
            objMouseTopViewControl.AssignmentBinding();
            // The selected profile is then flagged as showing its top view, after the view and its
            // bindings are in place.
            objMouseVM.GetMouse.SelectedProfile.IsTopViewActive = true;
        }
    }
}
