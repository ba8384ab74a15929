// Stand-in for the background service's Contract.MappingsLib library (button mappings and their client).
// Enum names: the plug-in names some stored values twice (the save path and the reload path use
// different names); such names share one value, written as "Alias = Name".
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Contract.MappingsLib
{
    using Contract.Common;
    using Contract.LightingEffectsLib;

    /// <summary>
    /// The mappings of one profile of a device.
    /// </summary>
    public class Mappings
    {
        public Device Device { get; set; }

        public Profile Profile { get; set; }

        public List<Mapping> MappingList { get; set; } = new List<Mapping>();

        /// <summary>
        /// A copy holding copies of the mappings.
        /// </summary>
        internal Mappings Copy()
        {
            return new Mappings { Device = Device, Profile = Profile?.Clone(), MappingList = MappingList.Select(m => new Mapping(m)).ToList() };
        }
    }

    /// <summary>
    /// What one input (MouseInput or DKMInput) of one layer (IsHyperShift) does. A new Mapping has
    /// every group ready; MappingGroup tells which group is in use.
    /// </summary>
    public class Mapping
    {
        public Mapping()
        {
        }

        /// <summary>
        /// A deep copy of source (a new Mapping when source is null). A group that is null in
        /// source is ready (empty) in the copy, as a mapping read back from the service is.
        /// </summary>
        public Mapping(Mapping source)
        {
            if (source != null)
            {
                JsonConvert.PopulateObject(JsonConvert.SerializeObject(source, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }), this);
            }
        }

        /// <summary>
        /// Name of the mouse input this mapping belongs to (empty when none).
        /// </summary>
        public string MouseInput { get; set; } = string.Empty;

        /// <summary>
        /// Name of the device key input this mapping belongs to (empty when none).
        /// </summary>
        public string DKMInput { get; set; } = string.Empty;

        public InputType InputType { get; set; }

        public bool IsHyperShift { get; set; }

        public bool IsDefault { get; set; }

        public MappingGroup MappingGroup { get; set; }

        public KeyGroup KeyGroup { get; set; } = new KeyGroup();

        public MouseGroup MouseGroup { get; set; } = new MouseGroup();

        public SensitivityGroup SensitivityGroup { get; set; } = new SensitivityGroup();

        public MacroGroup MacroGroup { get; set; } = new MacroGroup();

        public LaunchGroup LaunchGroup { get; set; } = new LaunchGroup();

        public MultimediaGroup MultimediaGroup { get; set; } = new MultimediaGroup();

        public WindowsShortcutGroup WindowsShortcutGroup { get; set; } = new WindowsShortcutGroup();

        public Windows8CharmsGroup Windows8CharmsGroup { get; set; } = new Windows8CharmsGroup();

        public TextBlockGroup TextBlockGroup { get; set; } = new TextBlockGroup();

        public ProfileNavigationGroup ProfileNavigationGroup { get; set; } = new ProfileNavigationGroup();

        public InterDeviceGroup InterDeviceGroup { get; set; } = new InterDeviceGroup();

        /// <summary>
        /// The profile switched to.
        /// </summary>
        public Profile ProfileGroup { get; set; } = new Profile();

        /// <summary>
        /// The lightpac switched to.
        /// </summary>
        public LightingEffects LightpacGroup { get; set; } = new LightingEffects();

        /// <summary>
        /// True when other belongs to the same input (either layer).
        /// </summary>
        public bool IsSameKey(Mapping other)
        {
            return other != null && other.MouseInput == MouseInput && other.DKMInput == DKMInput;
        }
    }

    /// <summary>
    /// Turbo setting of a key or mouse assignment.
    /// </summary>
    public class Turbo
    {
        public bool IsTurbo { get; set; }

        public int KeysPerSecond { get; set; }
    }

    public class KeyAssignment
    {
        public ushort Scancode { get; set; }

        public ushort VirtualKey { get; set; }

        public ExtendedKey ExtendedKey { get; set; }

        public Modifier Modifier { get; set; }
    }

    public class KeyGroup
    {
        public KeyAssignment KeyAssignment { get; set; } = new KeyAssignment();

        public Turbo TurboMode { get; set; } = new Turbo();
    }

    public class MouseGroup
    {
        public MouseAssignment MouseAssignment { get; set; }

        public Turbo TurboMode { get; set; } = new Turbo();
    }

    public class SensitivityGroup
    {
        public SensitivityAssignment SensitivityAssignment { get; set; }

        /// <summary>
        /// True when X and Y are set separately.
        /// </summary>
        public bool Independent { get; set; }

        public uint X { get; set; }

        public uint Y { get; set; }
    }

    public class MacroGroup
    {
        /// <summary>
        /// The macro's Guid.
        /// </summary>
        public Guid Id { get; set; }

        public int RepeatCount { get; set; }

        public MacroPlaybackOption MacroPlaybackOption { get; set; }
    }

    public class LaunchGroup
    {
        public Guid Id { get; set; }

        public string Path { get; set; } = string.Empty;

        public string Url { get; set; } = string.Empty;
    }

    public class MultimediaGroup
    {
        public MultimediaAssignment MultimediaAssignment { get; set; }
    }

    public class WindowsShortcutGroup
    {
        public WindowsShortcutAssignment WindowsShortcutAssignment { get; set; }
    }

    public class Windows8CharmsGroup
    {
        public Windows8CharmsAssignment Windows8CharmsAssignment { get; set; }
    }

    public class TextBlockGroup
    {
        public Guid Id { get; set; }

        public string Text { get; set; } = string.Empty;
    }

    public class ProfileNavigationGroup
    {
        public ProfileNavigationAssignment ProfileNavigationAssignment { get; set; }
    }

    /// <summary>
    /// Keymap switch or navigation on another device.
    /// </summary>
    public class KeymapGroup
    {
        public KeymapAssignmentType KeymapAssignmentType { get; set; }

        /// <summary>
        /// The keymap's Id.
        /// </summary>
        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid LightpackGuid { get; set; }
    }

    /// <summary>
    /// An action on another device, identified by product and edition id.
    /// </summary>
    public class InterDeviceGroup
    {
        public ushort PID { get; set; }

        public ushort EID { get; set; }

        public InterDeviceType InterDeviceType { get; set; }

        /// <summary>
        /// Profile id on the other device.
        /// </summary>
        public Guid Guid { get; set; }

        public Guid LightpackGuid { get; set; }

        public Profile ProfileGroup { get; set; } = new Profile();

        public SensitivityGroup SensitivityGroup { get; set; } = new SensitivityGroup();

        public KeymapGroup KeymapGroup { get; set; } = new KeymapGroup();

        public ProfileNavigationGroup ProfileNavigationGroup { get; set; } = new ProfileNavigationGroup();
    }

    /// <summary>
    /// Reads and writes the mappings of a device's profiles.
    /// </summary>
    public class MappingClient : IDisposable
    {
        /// <summary>
        /// Copies of the mappings of the device's active profile.
        /// </summary>
        public Mappings GetByDeviceHandle(long handle)
        {
            lock (Store.sync)
            {
                DeviceRecord record = Store.For(handle);
                Profile objProfile = record.ActiveProfile;
                return new Mappings { Device = record.Device, Profile = objProfile.Clone(), MappingList = record.MappingsOf(objProfile.ProfileId).Select(m => new Mapping(m)).ToList() };
            }
        }

        /// <summary>
        /// Stores copies of the mappings in their profile (the active one when Profile is null):
        /// each replaces the stored mapping of the same input and layer, or is added. Reports
        /// OnEventSetMappingsChanged. False when no device is given.
        /// </summary>
        public bool Set(Mappings mappings)
        {
            Device objDevice;
            Guid profileId;
            lock (Store.sync)
            {
                if (mappings?.Device == null)
                {
                    return false;
                }
                DeviceRecord record = Store.For(mappings.Device);
                profileId = mappings.Profile?.ProfileId ?? record.ActiveProfileId;
                List<Mapping> objStored = record.MappingsOf(profileId);
                foreach (Mapping objMapping in mappings.MappingList)
                {
                    int index = objStored.FindIndex(m => m.IsSameKey(objMapping) && m.IsHyperShift == objMapping.IsHyperShift);
                    if (index >= 0)
                    {
                        objStored[index] = new Mapping(objMapping);
                    }
                    else
                    {
                        objStored.Add(new Mapping(objMapping));
                    }
                }
                objDevice = record.Device;
            }
            DeviceEventsClient.getInstance().RaiseSetMappingsChanged(objDevice, profileId, mappings.Copy());
            return true;
        }

        public void Dispose()
        {
        }
    }

    public enum InputType
    {
        Mouse
    }

    public enum ExtendedKey
    {
        None,
        Extended
    }

    /// <summary>
    /// Modifier flags of a key, the flags RzKeyConverter gives (the recorder casts them to this
    /// type); Extended marks an extended key (0xE0 scan code prefix).
    /// </summary>
    [Flags]
    public enum Modifier
    {
        Extended = 1
    }

    public enum MappingGroup
    {
        Default = 0,
        Mouse = 1,
        MouseGroup = Mouse,
        Keyboard = 2,
        Key = Keyboard,
        Sensitivity = 3,
        SensitivityGroup = Sensitivity,
        Macro = 4,
        Launch = 5,
        LaunchProgram = Launch,
        Multimedia = 6,
        MultimediaGroup = Multimedia,
        WindowsShortCuts = 7,
        WindowsShortcuts = WindowsShortCuts,
        WindowsShortcut = WindowsShortCuts,
        WindowsCharms = 8,
        Windows8Charms = WindowsCharms,
        Windows8CharmsGroup = WindowsCharms,
        TextBlock = 9,
        Text = TextBlock,
        Disable = 10,
        DM_Disable = Disable,
        HyperShift = 11,
        Hypershift = HyperShift,
        InterDevice = 12,
        /// <summary>
        /// Profile navigation (next, previous, cycle).
        /// </summary>
        Profile = 13,
        ProfileNavigation = Profile,
        /// <summary>
        /// Switch to ProfileGroup (with the lightpac in LightpacGroup, if any).
        /// </summary>
        SwitchProfile = 14,
        SwitchLighting = SwitchProfile,
        UpDown_SwitchProfile = 15,
        /// <summary>
        /// Switch to the lightpac in LightpacGroup.
        /// </summary>
        SwitchLightpac = 16,
        SwitchLightPack = SwitchLightpac,
        Lightpac = SwitchLightpac,
        LightpacGroup = SwitchLightpac
    }

    /// <summary>
    /// 0: not set.
    /// </summary>
    public enum MouseAssignment
    {
        LeftClick = 1,
        LeftMouse = LeftClick,
        RightClick = 2,
        RightMouse = RightClick,
        MiddleClick = 3,
        MiddleMouse = MiddleClick,
        BackClick = 4,
        Backward = BackClick,
        Fourth_SideClick = BackClick,
        ForwardClick = 5,
        Forward = ForwardClick,
        Fifth_SideClick = ForwardClick,
        ScrollUp = 6,
        UpScroll = ScrollUp,
        ScrollDown = 7,
        DownScroll = ScrollDown,
        ScrollLeft = 8,
        ScrollRight = 9,
        ScrollClick = 10,
        DoublClick = 11,
        PrecisionAimToggleHotkey = 12,
        // The reload names of the values the save path writes: each shows the label of its click.
        LFED = LeftClick,
        LFED_RFED = ForwardClick,
        RFED_LFED = BackClick,
        MiddleClickHold_LFED = MiddleClick,
        Wheel_Rotate_Forward = ScrollLeft,
        Wheel_Rotate_Back = ScrollRight,
        Wheel_Rotate_No_Value = ScrollUp,
        Wheel_Press_Back_Forward = ScrollDown,
        Wheel_Tilt_Left = 21,
        Wheel_Tilt_Right = 22
    }

    public enum MultimediaAssignment
    {
        Default = 0,
        /// <summary>
        /// Saved for the play/pause function, reloaded as PlayPause.
        /// </summary>
        Play = PlayPause,
        Multimedia_Play_Media = Play,
        Pause = 2,
        PlayPause = 3,
        Multimedia_Play_Pause = PlayPause,
        Stop = 4,
        Multimedia_Stop = Stop,
        NextTrack = 5,
        Next = NextTrack,
        Multimedia_Next_Track = NextTrack,
        PrevTrack = 6,
        Prev = PrevTrack,
        NextOrPrev = 7,
        Multimedia_Rewind = 8,
        Mute = 9,
        Multimedia_Mute = Mute,
        VolumeUp = 10,
        Multimedia_Volume_UP = VolumeUp,
        VolumeDown = 11,
        Multimedia_Volume_Down = VolumeDown,
        Open = 12,
        Close = 13,
        EjectDisk = 14,
        Record = 15,
        FileExplorer = 16,
        MyComputer = FileExplorer,
        Email = 17,
        Multimedia_Open_Email = Email,
        WWW = 18,
        Multimedia_Open_Webbrowser = WWW,
        WebSearch = 19,
        Calculator = 20
    }

    /// <summary>
    /// 0: not set.
    /// </summary>
    public enum WindowsShortcutAssignment
    {
        Alt_F4 = 1,
        Alt_Tab,
        Alt_Tab_Backward,
        Alt_Tab_Forward,
        Alt_Tab_Menu,
        Alt_Shift_Tab,
        Cursor_Size,
        Collaborative_Translation,
        Change_Keyboard_Language,
        Change_Text_Writing_Direction,
        Contrast_Change,
        Copy,
        Cut,
        Paste,
        Paste_As_Plain_Text,
        Paste_Special,
        Previous_Input_Language,
        Redo,
        Undo,
        SelectAll,
        VK_Enter,
        Spacebar,
        VK_Space = Spacebar,
        NumberKeypad0,
        NumberKeypad1,
        NumberKeypad2,
        NumberKeypad3,
        NumberKeypad4,
        NumberKeypad5,
        NumberKeypad6,
        NumberKeypad7,
        NumberKeypad8,
        NumberKeypad9,
        NumberKeypadAddition,
        NumberKeypadSubtraction,
        NumberKeypadDecimal,
        NumberKeypadEquals,
        F10,
        F11,
        F12,
        RotateRight,
        RotateLeft,
        Maximize,
        Minimize,
        ZoomOut,
        ZoomIn,
        Refresh,
        NewTab,
        Close,
        BackFourWay,
        ForwardFourWay,
        BackTwoWay,
        ForwardTwoWay,
        Reopen,
        BackToHome,
        Search,
        BookmarkBar,
        Screenshot,
        Windows_Shortcut_Keyboard_Emoticons,
        Windows_Shortcut_Magnification_Doc,
        Windows_Shortcut_Switch_Input_Method,
        Windows_Shortcut_Utility_Manager,
        Windows_Shortcut_Ease_Of_Access_Center,
        Windows_Shortcut_Show_Hqm,
        Windows_Shortcut_Scroll_Lock,
        Windows_Shortcut_Action_Center,
        Windows_Shortcut_Narrator,
        Windows_Shortcut_OSK,
        Windows_Shortcut_Auto_Fit,
        Windows_Shortcut_Battery_Status,
        Windows_Shortcut_Cycle_Next_App_With_Peek,
        Windows_Shortcut_Cycle_Next_App_Without_Peek,
        Windows_Shortcut_Cycle_Prev_App,
        Windows_Shortcut_Project_Modes,
        Windows_Shortcut_Show_Connect,
        Windows_Shortcut_Sync_Center,
        Windows_Shortcut_Task_Manager,
        Windows_Shortcut_Run,
        Windows_Shortcut_Lock
    }

    /// <summary>
    /// 0: not set.
    /// </summary>
    public enum Windows8CharmsAssignment
    {
        Search = 1,
        Windows_8_Search = Search,
        Share = 2,
        Windows_8_Share = Share,
        Start = 3,
        Windows_8_Start = Start,
        Devices = 4,
        Windows_8_Devices = Devices,
        Settings = 5,
        Windows_8_Settings = Settings,
        Send = 6,
        Connect,
        ProjectSetting,
        MetroHome,
        SwitchApps,
        SystemMenu,
        CloseApp,
        CurrentAppNext,
        CurrentAppPrevious,
        Control,
        Help,
        ViewAppSwitcher,
        ViewDesktopClassic,
        ZoomOut,
        ZoomIn,
        ToggleDockVisibility,
        Keyboard,
        Windows_8_ZoomInZoomOut,
        Windows_8_ShowStart,
        Windows_8_ShowMostRecent_Apps,
        Windows_8_ShowAllApps,
        Windows_8_ShowCharms,
        Windows_8_ShowDesktop,
        Windows_8_ShowAppCommands,
        Windows_8_QuickLinkMenu
    }

    /// <summary>
    /// 0: not set.
    /// </summary>
    public enum InterDeviceType
    {
        Sensitivity = 1,
        SwitchProfile = 2,
        /// <summary>
        /// Switch profile with a lightpac (LightpackGuid).
        /// </summary>
        SwitchLightPack = 3,
        SwitchLighting = SwitchLightPack,
        ProfileNavigation = 4,
        InterDeviceProfileNavigation = ProfileNavigation,
        Keymap = 5,
        SwitchKeyMapProfile = Keymap
    }

    /// <summary>
    /// The values are the Ids of the plug-in's playback options.
    /// </summary>
    public enum MacroPlaybackOption
    {
        NormalPlayback = 0,
        StopMacro = NormalPlayback,
        MacroDefaults = NormalPlayback,
        Once = NormalPlayback,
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
        BeforeAndAfter = 7,
        TriggerRelease = 8
    }

    public enum SensitivityAssignment
    {
        Default = 0,
        Increase = 1,
        SensitivityUp = Increase,
        Decrease = 2,
        SensitivityDown = Decrease,
        Toggle = 3,
        ToggleSensitivity = Toggle,
        Custom = 4,
        CustomDPI = Custom,
        CycleUp = 5,
        XAxisDown = CycleUp,
        CycleDown = 6,
        YAxisDown = CycleDown,
        Minimum = 7,
        Maximum,
        SwitchState,
        Clutch,
        CycleState,
        Reset,
        OTF,
        LeaveWhileHold,
        CursorAdvance
    }

    /// <summary>
    /// 0: not set.
    /// </summary>
    public enum ProfileNavigationAssignment
    {
        NextProfile = 1,
        Next = NextProfile,
        PreviousProfile = 2,
        Previous = PreviousProfile,
        CycleUp = 3,
        Forward = CycleUp,
        CycleDown = 4,
        Backward = CycleDown
    }

    /// <summary>
    /// 0: not set.
    /// </summary>
    public enum KeymapAssignmentType
    {
        /// <summary>
        /// Switch to the keymap in KeymapGroup (with its lightpac, if any).
        /// </summary>
        SwitchKeyMapping = 1,
        SwitchTo = SwitchKeyMapping,
        SwitchLighting = SwitchKeyMapping,
        NextKeyMapping = 2,
        NextKeyMap = 3,
        Next = NextKeyMap,
        PreviousKeyMapping = 4,
        Previous = PreviousKeyMapping,
        CycleUp = 5,
        Forward = CycleUp,
        CycleDown = 6,
        Backward = CycleDown
    }
}
