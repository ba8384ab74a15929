// Stand-in for the enums of the host library Ixtelin.Synapse3.Common.
// Where the plug-in names one stored value twice (the save path in SaveNewAssignments and the reload
// path in LoadKeysStatus, or the editors that read a saved value back), both names share one value,
// so GetLocalizedValue / GetStringValue give both the same text. Names compared by ToString() with
// button keys from the data file keep a value of their own.
namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// Function a button is assigned to. The texts equal the Function_* resources and the
    /// FunctionName entries of the data file, which the plug-in compares them with.
    /// </summary>
    public enum AssignmentType
    {
        Default = 0,
        /// <summary>
        /// Saved as Sensitivity, reloaded as MouseFunction (text SENSITIVITY).
        /// </summary>
        Sensitivity = 1,
        MouseFunction = Sensitivity,
        MouseClickAssignment = 2,
        KeyboardFunction = 3,
        KEYBOARD = KeyboardFunction,
        CopyPaste = 4,
        TextMode = CopyPaste,
        InterDevice = 5,
        LightSync = InterDevice,
        RunMacros = 6,
        Profile = 7,
        SwitchProfile = Profile,
        Lighting = 8,
        SwitchLightingEffects = Lighting,
        LaunchPrograms = 9,
        LaunchProgram = LaunchPrograms,
        Multimedia = 10,
        MultiMedia = Multimedia,
        WindowsCharms = 11,
        WindowsShortcut = 12,
        Disable = 13,
        DisableMode = Disable,
        HyperShift = 14,
        ActivateHyperShift = HyperShift,
        /// <summary>
        /// Text SENSITIVITY: picked in the list, an unmapped sensitivity button shows as DEFAULT, as in the top view.
        /// </summary>
        TURBO = Sensitivity
    }

    /// <summary>
    /// Mouse functions and default button labels. LeftClick, RightClick, ScrollClick, MouseButton4,
    /// MouseButton5, ScrollUp, ScrollDown, ScrollLeft and ScrollRight are button keys (compared by
    /// ToString()), so they share their value with no other name.
    /// </summary>
    public enum MouseAssignmentType
    {
        LeftClick = 0,
        RightClick = 1,
        ScrollClick = 2,
        MouseButton4 = 3,
        MouseButton5 = 4,
        ScrollUp = 5,
        ScrollDown = 6,
        ScrollLeft = 7,
        ScrollRight = 8,
        LEFT_CLICK = 9,
        RIGHT_CLICK = 10,
        MiddleClick = 11,
        MIDDLE_CLICK = MiddleClick,
        ForwardButton = 12,
        FORWARD_CLICK = ForwardButton,
        BackButton = 13,
        BACK_CLICK = BackButton,
        UP_SCROLL = 14,
        DOWN_SCROLL = 15,
        SCROLL_LEFT = 16,
        SCROLL_RIGHT = 17,
        ScrollTiltLeft = 18,
        TILT_LEFT = ScrollTiltLeft,
        ScrollTiltRight = 19,
        TILT_RIGHT = ScrollTiltRight,
        PRECISION_AIM_HOTKEY = 20
    }

    /// <summary>
    /// Hardware inputs of the mouse. GetStringValue gives the name of the service's MouseInput or
    /// DKMInput value the input arrives as. Saving (BTN_*) and reloading (the other names) name
    /// each input differently.
    /// </summary>
    public enum HardwareKeyType
    {
        LeftClick = 0,
        BTN_LEFT = LeftClick,
        RightClick = 1,
        BTN_RIGHT = RightClick,
        Middle = 2,
        BTN_MIDDLE = Middle,
        /// <summary>
        /// Left side, forward (DKM input).
        /// </summary>
        Btn_4 = 3,
        BTN_4 = Btn_4,
        BTN_LEFT_SIDE_FORWARD = Btn_4,
        /// <summary>
        /// Left side, back (DKM input).
        /// </summary>
        Btn_5 = 4,
        BTN_5 = Btn_5,
        BTN_LEFT_SIDE_BACK = Btn_5,
        /// <summary>
        /// Right side, forward.
        /// </summary>
        Right = 5,
        BTN_6 = Right,
        BTN_RIGHT_SIDE_FORWARD = Right,
        /// <summary>
        /// Right side, back.
        /// </summary>
        Left = 6,
        BTN_7 = Left,
        BTN_RIGHT_SIDE_BACK = Left,
        DPI_UP = 7,
        BTN_SCROLL_UP = DPI_UP,
        DPI_Down = 8,
        BTN_SCROLL_DOWN = DPI_Down,
        /// <summary>
        /// DPI cycling (DKM input).
        /// </summary>
        Btn_9 = 9,
        BTN_DPI_CYCLING = Btn_9,
        /// <summary>
        /// Sensitivity clutch (DKM input).
        /// </summary>
        Btn_10 = 10,
        BTN__SENSITIVITY = Btn_10,
        BTN_8 = Btn_10,
        BTN_SCROLL_LEFT = 11,
        BTN_SCROLL_RIGHT = 12,
        BTN_SCROLL_UP_DOWN = 13
    }

    /// <summary>
    /// Buttons on screen. GetStringValue gives the ButtonKey of the data file. Saving mirrors the
    /// layout for a left-handed mouse and reloading for a right-handed one, so the reload names
    /// (Btn_*) cross: Btn_RightClick is the LeftClick button.
    /// </summary>
    public enum ButtonKeyType
    {
        LEFT_CLICK = 0,
        BUTTON_1 = LEFT_CLICK,
        Btn_RightClick = LEFT_CLICK,
        RIGHT_CLICK = 1,
        BUTTON_2 = RIGHT_CLICK,
        Btn_LeftClick = RIGHT_CLICK,
        MIDDLE_CLICK = 2,
        BUTTON_3 = MIDDLE_CLICK,
        Btn_Scroll = MIDDLE_CLICK,
        LEFT_SIDE_FORWARD = 3,
        BUTTON_4 = LEFT_SIDE_FORWARD,
        Btn_RightScroll = LEFT_SIDE_FORWARD,
        LEFT_SIDE_BACK = 4,
        BUTTON_5 = LEFT_SIDE_BACK,
        Btn_LeftScroll = LEFT_SIDE_BACK,
        RIGHT_SIDE_FORWARD = 5,
        BUTTON_6 = RIGHT_SIDE_FORWARD,
        Btn_4 = RIGHT_SIDE_FORWARD,
        RIGHT_SIDE_BACK = 6,
        BUTTON_7 = RIGHT_SIDE_BACK,
        Btn_5 = RIGHT_SIDE_BACK,
        SCROLL_UP = 7,
        Btn_DPIUp = SCROLL_UP,
        SCROLL_DOWN = 8,
        Btn_DPIDwn = SCROLL_DOWN,
        DPI_CYCLING = 9,
        Btn_9 = DPI_CYCLING,
        SENSITIVITY_CLUTCH = 10,
        BUTTON_8 = SENSITIVITY_CLUTCH,
        Btn_10 = SENSITIVITY_CLUTCH,
        BUTTON_SCROLLLEFT = 11,
        BUTTON_SCROLLRIGHT = 12,
        BUTTON_SCROLLUPDOWN = 13
    }

    /// <summary>
    /// Sensitivity functions. Unlock and DpiDown are button keys (compared by ToString()), so they
    /// share their value with no other name.
    /// </summary>
    public enum SensitivityAssignmentType
    {
        SensitivityIncrease = 0,
        SENSITIVITY_UP = SensitivityIncrease,
        SensitivityDecrease = 1,
        SENSITIVITY_DOWN = SensitivityDecrease,
        /// <summary>
        /// On-the-fly sensitivity: every name that shows the on-the-fly panel.
        /// </summary>
        SensitivityToggle = 2,
        TOGGLE_SENSITIVITY = SensitivityToggle,
        Toggle = SensitivityToggle,
        OTF = SensitivityToggle,
        OntheFlySensitivity = SensitivityToggle,
        PRESS_AND_HOLD = SensitivityToggle,
        XYSeparately = SensitivityToggle,
        /// <summary>
        /// Sensitivity clutch with its own X/Y stage: every name that carries X and Y.
        /// </summary>
        SensitivityCustom = 3,
        CUSTOM_DPI = SensitivityCustom,
        Regular = SensitivityCustom,
        Default = SensitivityCustom,
        TEMPORARY = SensitivityCustom,
        Public = SensitivityCustom,
        Lock = SensitivityCustom,
        SensitivityCycleUp = 4,
        X_AXIS_DOWN = SensitivityCycleUp,
        SensitivityCycleDown = 5,
        Y_AXIS_DOWN = SensitivityCycleDown,
        Unlock = 6,
        /// <summary>
        /// The DpiDown button's default label: the text of its default, cycle up.
        /// </summary>
        DpiDown = 7
    }

    /// <summary>
    /// Multimedia functions. Only names of the same function share a value.
    /// </summary>
    public enum MultimediaAssignmentType
    {
        PlayPause = 0,
        PLAY = PlayPause,
        PreviousTrack = 1,
        PREVIOUS = PreviousTrack,
        NextTrack = 2,
        NEXT = NextTrack,
        Stop = 3,
        STOP = Stop,
        VolumeUp = 4,
        VOLUME_UP = VolumeUp,
        VolumeDown = 5,
        PAUSE = 6,
        MUTE = 7,
        MY_COMPUTER = 8,
        EMAIL = 9,
        CALCULATOR = 10,
        Open = 11,
        Close = 12,
        EjectDisk = 13,
        Nomediaall = 14
    }

    /// <summary>
    /// Windows shortcut functions.
    /// </summary>
    public enum WindowsShortcutAssignmentType
    {
        Copy = 0,
        Cut = 1,
        CUT = Cut,
        Paste = 2,
        PASTE = Paste,
        SelectAll = 3,
        ALT_F4 = 4,
        ALT_TAB = 5,
        ALT_TAB_BACKWARD = 6,
        ALT_TAB_FORWARD = 7,
        ALT_TAB_MENU = 8,
        Alt_Shift_Tab = 9,
        CURSOR_SIZE = 10,
        Collaborative_Translation = 11,
        Change_Keyboard_Lanaguage = 12,
        Change_Text_Writing_Direction = 13,
        CONTRAST_CHANGE = 14,
        Previous_Input_Language = 15,
        Paste_As_Plain_Text = 16,
        Paste_Special = 17,
        Redo = 18,
        Undo = 19,
        Enter = 20,
        Space = 21,
        NumberKeypad0 = 22,
        NumberKeypad1 = 23,
        NumberKeypad2 = 24,
        NumberKeypad3 = 25,
        NumberKeypad4 = 26,
        NumberKeypad5 = 27,
        NumberKeypad6 = 28,
        NumberKeypad7 = 29,
        NumberKeypad8 = 30,
        NumberKeypad9 = 31,
        NumberKeypadAddition = 32,
        NumberKeypadSubtraction = 33,
        NumberKeypadDecimal = 34,
        NumberKeypadEquals = 35,
        F10 = 36,
        F11 = 37,
        F12 = 38
    }

    /// <summary>
    /// Windows 8 charm functions; each text is distinct, as the save path needs.
    /// </summary>
    public enum Windows8CharmsAssignmentType
    {
        Search = 0,
        Share = 1,
        Send = 2,
        Start = 3,
        Devices = 4,
        Connect = 5,
        ProjectSetting = 6,
        MetroHome = 7,
        SwitchApps = 8,
        SystemMenu = 9,
        CloseApp = 10,
        CurrentAppNext = 11,
        CurrentAppPrevious = 12
    }

    public enum HyperShiftAssignmentType
    {
        HyperShift = 0,
        Hypershift = HyperShift
    }

    public enum DisableAssignmentType
    {
        Disable = 0
    }

    /// <summary>
    /// Macro playback options. Each has the value of the MacroPlaybackOption the save path stores
    /// for it, which is also the Id of its entry in the macro panel (4, play sequence, is the entry
    /// the panel adds for extended macros).
    /// </summary>
    public enum PlayBackOptionsEnum
    {
        NormalPlayback = 0,
        MacroDefault = NormalPlayback,
        Once = NormalPlayback,
        StopMacro = NormalPlayback,
        RepeatWhileHold = 1,
        RepeatWhileHeld = RepeatWhileHold,
        WhileHeldDown = RepeatWhileHold,
        ToggleRepeat = 2,
        Toggle = ToggleRepeat,
        RepeatUntilStop = 3,
        RepeatUntilKeyUp = RepeatUntilStop,
        ComboClick = 4,
        ToggleMouseLock = ComboClick,
        Repeat = 5,
        After = 6,
        BeforeAndAfter = 7
    }

    /// <summary>
    /// On-board memory operation that failed; the number shown in the error tooltip.
    /// </summary>
    public enum OBMErrorIndex
    {
        DpiError = 0,
        DpiStageError = 1,
        ButtonMappingError = 2,
        ProfilesError = 3,
        DefaultProfileError = 4
    }

    /// <summary>
    /// Message tag of the profile-switch and on-board memory notices.
    /// </summary>
    public enum CanSwitchProfilesMessage
    {
        CanSwitch,
        SwapProfiles,
        SwapLightpacs,
        OnBoardMemoryUnsupported,
        OnBoardMemoryUnSupportedRemap
    }

    /// <summary>
    /// Profile and keymap actions of the switch-profile and inter-device functions. Each action
    /// has one value under all the names the save, reload, editor and display paths give it;
    /// -1 means no action is chosen.
    /// </summary>
    public enum InterDevice_ProfileNavigationAssignment
    {
        Minimum_Invalid_Value = -1,
        SwitchProfile = 0,
        SwitchBaseProfile = SwitchProfile,
        Profile_SwitchProfile = SwitchProfile,
        PROFILE = SwitchProfile,
        PROFIL_ABSOLUTE = SwitchProfile,
        MAP_PROFILE_SWITCHPROFILE = SwitchProfile,
        SWITCHPROFILE = SwitchProfile,
        Next = 1,
        NextProfile = Next,
        Profile_Next = Next,
        PROFILE_NEXT = Next,
        PROFILE_RELATIVE_NEXT = Next,
        MAP_PROFILE_NAVIGATION_FORWARD = Next,
        NEXT = Next,
        DPIPRESS = Next,
        Previous = 2,
        PreviousProfile = Previous,
        Profile_Previous = Previous,
        PROFILE_PREVIOUS = Previous,
        PROFILE_RELATIVE_PREVIOUS = Previous,
        MAP_PROFILE_NAVIGATION_BACKWARD = Previous,
        PREVIOUS = Previous,
        SWITCHPROFILES = Previous,
        Cyle_Forward = 3,
        CycleUp = Cyle_Forward,
        Profile_Cycle_Forward = Cyle_Forward,
        PROFILE_CYCLE = Cyle_Forward,
        PROFILE_RELATIVE_NEXT_CYCLIC = Cyle_Forward,
        MAP_PROFILE_NAVIGATION_CYCLE = Cyle_Forward,
        FIRST = Cyle_Forward,
        CYCLEUP = Cyle_Forward,
        Cyle_Backward = 4,
        CycleDown = Cyle_Backward,
        Profile_Cycle_Reverse = Cyle_Backward,
        PROFILE_CYCLE_REVERSE = Cyle_Backward,
        PROFILE_RELATIVE_PREVIOUS_CYCLIC = Cyle_Backward,
        MAP_PROFILE_NAVIGATION_FLYOUT = Cyle_Backward,
        LAST = Cyle_Backward,
        CYCLEDOWN = Cyle_Backward,
        SwitchToKeymap = 5,
        SwitchKeymapping = SwitchToKeymap,
        KeyMap_SwitchKeyMap = SwitchToKeymap,
        KEYMAP = SwitchToKeymap,
        KEYMAP_ABSOLUTE = SwitchToKeymap,
        MAP_KEY_SWITCHKEYMAP = SwitchToKeymap,
        SWITCHKEYMAP = SwitchToKeymap,
        Keymap_Next = 6,
        NextKeyMapping = Keymap_Next,
        KeyMap_Next = Keymap_Next,
        KEYMAP_NEXT = Keymap_Next,
        KEYMAP_RELATIVE_NEXT = Keymap_Next,
        MAP_KEY_NAVIGATION_FORWARD = Keymap_Next,
        NEXTKEYMAP = Keymap_Next,
        Keymap_Previous = 7,
        PreviousKeyMapping = Keymap_Previous,
        KeyMap_Previous = Keymap_Previous,
        KEYMAP_PREVIOUS = Keymap_Previous,
        KEYMAP_RELATIVE_PREVIOUS = Keymap_Previous,
        MAP_KEY_NAVIGATION_BACKWARD = Keymap_Previous,
        PREVIOUSKEYMAP = Keymap_Previous,
        Keymap_Cyle_Forward = 8,
        CycleUpKeyMapping = Keymap_Cyle_Forward,
        KeyMap_Cycle_Forward = Keymap_Cyle_Forward,
        KEYMAP_CYCLE = Keymap_Cyle_Forward,
        KEYMAP_RELATIVE_NEXT_CYCLIC = Keymap_Cyle_Forward,
        MAP_KEY_NAVIGATION_CYCLE = Keymap_Cyle_Forward,
        FIRSTKEYMAP = Keymap_Cyle_Forward,
        Keymap_Cyle_Backward = 9,
        CycleDownKeyMapping = Keymap_Cyle_Backward,
        KeyMap_Cycle_Reverse = Keymap_Cyle_Backward,
        KEYMAP_CYCLE_REVERSE = Keymap_Cyle_Backward,
        KEYMAP_RELATIVE_PREVIOUS_CYCLIC = Keymap_Cyle_Backward,
        MAP_KEY_NAVIGATION_FLYOUT = Keymap_Cyle_Backward,
        LASTKEYMAP = Keymap_Cyle_Backward
    }

    public enum SynapseUiTheme
    {
        Dark,
        Light
    }

    /// <summary>
    /// Kind of callback a plug-in gives the host.
    /// </summary>
    public enum CallBackType
    {
        /// <summary>
        /// Asked before the host leaves the plug-in; true means stay.
        /// </summary>
        DirtyChange
    }
}
namespace PluginEngine.Enums
{
    /// <summary>
    /// Module kinds the host knows; UtilityFunctions.pluginListDictionary lists them.
    /// </summary>
    public enum PluginType
    {
        Device = 1,
        RGB = 2,
        Macro = 21
    }
}
