// Stand-in for the host library Ixtelin.Synapse3.Model: the button assignment models, one per
// function a button can take. Their choice lists read their texts from the string resources.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Ixtelin.Synapse3.Model
{
    // Inside the namespace, so that Macro means the contract type and not the namespace
    // Ixtelin.Synapse3.Macro.
    using Contract.Common;
    using Contract.KeymappingsLib;
    using Contract.LightingEffectsLib;
    using Contract.MacroLib;
    using Ixtelin.Synapse3.Common;

    /// <summary>
    /// The button keeps its factory action.
    /// </summary>
    public class DefaultModel : ModelBase
    {
        private string defaultKey = string.Empty;

        /// <summary>
        /// The text of the button's factory action.
        /// </summary>
        public string DefaultKey
        {
            get
            {
                return defaultKey;
            }

            set
            {
                Set(ref defaultKey, value);
            }
        }

        /// <summary>
        /// Reads the factory action text of the named button again from the string resources (key:
        /// the button key); the text is kept when there is no such resource.
        /// </summary>
        public void UpdateTranslations(string buttonAssignmentName)
        {
            DefaultKey = TryLocalize(buttonAssignmentName) ?? DefaultKey;
        }

        protected override bool HasSameValues(IBaseModel other)
        {
            return DefaultKey == ((DefaultModel)other).DefaultKey;
        }
    }

    /// <summary>
    /// The button is disabled.
    /// </summary>
    public class DisableModel : ModelBase
    {
    }

    /// <summary>
    /// The button switches to the HyperShift layer while held.
    /// </summary>
    public class HypershiftModel : ModelBase
    {
    }

    /// <summary>
    /// The button types a text.
    /// </summary>
    public class TextFunctionModel : ModelBase
    {
        private string textValue = string.Empty;

        public string TextValue
        {
            get
            {
                return textValue;
            }

            set
            {
                Set(ref textValue, value);
            }
        }

        protected override bool HasSameValues(IBaseModel other)
        {
            return TextValue == ((TextFunctionModel)other).TextValue;
        }
    }

    /// <summary>
    /// The button starts a program or opens a website.
    /// </summary>
    public class LaunchProgramsModel : ModelBase
    {
        private string programPath = string.Empty;
        private string siteAddress = string.Empty;
        private bool selectedProgram = true;
        private bool selectedWebsite;
        private string fileName;

        public string ProgramPath
        {
            get
            {
                return programPath;
            }

            set
            {
                Set(ref programPath, value);
            }
        }

        public string SiteAddress
        {
            get
            {
                return siteAddress;
            }

            set
            {
                Set(ref siteAddress, value);
            }
        }

        /// <summary>
        /// True when the program path is the choice.
        /// </summary>
        public bool SelectedProgram
        {
            get
            {
                return selectedProgram;
            }

            set
            {
                Set(ref selectedProgram, value);
            }
        }

        /// <summary>
        /// True when the site address is the choice.
        /// </summary>
        public bool SelectedWebsite
        {
            get
            {
                return selectedWebsite;
            }

            set
            {
                Set(ref selectedWebsite, value);
            }
        }

        /// <summary>
        /// The full path of the program file.
        /// </summary>
        public string FileName
        {
            get
            {
                return fileName;
            }

            set
            {
                Set(ref fileName, value);
            }
        }

        protected override bool HasSameValues(IBaseModel other)
        {
            LaunchProgramsModel objOther = (LaunchProgramsModel)other;
            return ProgramPath == objOther.ProgramPath && SiteAddress == objOther.SiteAddress && SelectedProgram == objOther.SelectedProgram && SelectedWebsite == objOther.SelectedWebsite;
        }
    }

    /// <summary>
    /// The button sends a key.
    /// </summary>
    public class KeyboardFunctionModel : ModelBase
    {
        private string rebindKeyTo = string.Empty;
        private TurboModeModel turboMode = new TurboModeModel();

        /// <summary>
        /// The text of the key the button sends.
        /// </summary>
        public string RebindKeyTo
        {
            get
            {
                return rebindKeyTo;
            }

            set
            {
                Set(ref rebindKeyTo, value);
            }
        }

        public TurboModeModel TurboMode
        {
            get
            {
                return turboMode;
            }

            set
            {
                Set(ref turboMode, value);
            }
        }

        protected override void CopyParts()
        {
            turboMode = TurboModeModel.CopyOf(turboMode);
        }

        protected override bool HasSameValues(IBaseModel other)
        {
            KeyboardFunctionModel objOther = (KeyboardFunctionModel)other;
            return RebindKeyTo == objOther.RebindKeyTo && TurboModeModel.SameValues(TurboMode, objOther.TurboMode);
        }
    }

    /// <summary>
    /// The button does a mouse action. Ids 0 to 9 as the plug-in numbers them: left, right,
    /// (2, double click, is not offered: the save path stores no such action), middle click, back,
    /// forward, scroll up, down, left and right. The texts are those the save path compares.
    /// </summary>
    public class MouseFunctionModel : ChoiceModel<FunctionItem>
    {
        private TurboModeModel turboMode = new TurboModeModel();

        public MouseFunctionModel() : base(
            (0, MouseAssignmentType.LEFT_CLICK), (1, MouseAssignmentType.RIGHT_CLICK), (3, MouseAssignmentType.MIDDLE_CLICK),
            (4, MouseAssignmentType.BACK_CLICK), (5, MouseAssignmentType.FORWARD_CLICK), (6, MouseAssignmentType.UP_SCROLL),
            (7, MouseAssignmentType.DOWN_SCROLL), (8, MouseAssignmentType.SCROLL_LEFT), (9, MouseAssignmentType.SCROLL_RIGHT))
        {
        }

        public List<FunctionItem> Functions
        {
            get
            {
                return choices;
            }

            set
            {
                Set(ref choices, value);
            }
        }

        public FunctionItem SelectedFunction
        {
            get
            {
                return selected;
            }

            set
            {
                Set(ref selected, value);
            }
        }

        public TurboModeModel TurboMode
        {
            get
            {
                return turboMode;
            }

            set
            {
                Set(ref turboMode, value);
            }
        }

        protected override void CopyParts()
        {
            base.CopyParts();
            turboMode = TurboModeModel.CopyOf(turboMode);
        }

        protected override bool HasSameValues(IBaseModel other)
        {
            return base.HasSameValues(other) && TurboModeModel.SameValues(TurboMode, ((MouseFunctionModel)other).TurboMode);
        }
    }

    /// <summary>
    /// The button sends a media key. Ids 0 to 6 as the opening code maps them: play/pause,
    /// previous track, next track, stop, mute, volume up, volume down; then the other keys the save
    /// path stores: pause, e-mail, my computer, calculator.
    /// </summary>
    public class MultimediaModel : ChoiceModel<FunctionItem>
    {
        public MultimediaModel() : base(
            (0, MultimediaAssignmentType.PlayPause), (1, MultimediaAssignmentType.PreviousTrack), (2, MultimediaAssignmentType.NextTrack),
            (3, MultimediaAssignmentType.Stop), (4, MultimediaAssignmentType.MUTE), (5, MultimediaAssignmentType.VolumeUp),
            (6, MultimediaAssignmentType.VolumeDown), (7, MultimediaAssignmentType.PAUSE), (8, MultimediaAssignmentType.EMAIL),
            (9, MultimediaAssignmentType.MY_COMPUTER), (10, MultimediaAssignmentType.CALCULATOR))
        {
        }

        public List<FunctionItem> MultimediaFunctions
        {
            get
            {
                return choices;
            }

            set
            {
                Set(ref choices, value);
            }
        }

        public FunctionItem SelectedFunction
        {
            get
            {
                return selected;
            }

            set
            {
                Set(ref selected, value);
            }
        }
    }

    /// <summary>
    /// The button opens a Windows 8 charm (ids 0 to 10, 12 and 13).
    /// </summary>
    public class Windows8CharmsModel : ChoiceModel<CharmItem>
    {
        public Windows8CharmsModel() : base(
            (0, Windows8CharmsAssignmentType.Search), (1, Windows8CharmsAssignmentType.Share), (2, Windows8CharmsAssignmentType.Send),
            (3, Windows8CharmsAssignmentType.Start), (4, Windows8CharmsAssignmentType.Devices), (5, Windows8CharmsAssignmentType.Connect),
            (6, Windows8CharmsAssignmentType.ProjectSetting), (7, Windows8CharmsAssignmentType.MetroHome), (8, Windows8CharmsAssignmentType.SwitchApps),
            (9, Windows8CharmsAssignmentType.SystemMenu), (10, Windows8CharmsAssignmentType.CloseApp), (12, Windows8CharmsAssignmentType.CurrentAppNext),
            (13, Windows8CharmsAssignmentType.CurrentAppPrevious))
        {
        }

        public List<CharmItem> CharmsList
        {
            get
            {
                return choices;
            }

            set
            {
                Set(ref choices, value);
            }
        }

        public CharmItem SelectedCharm
        {
            get
            {
                return selected;
            }

            set
            {
                Set(ref selected, value);
            }
        }
    }

    /// <summary>
    /// The button sends a Windows shortcut (ids 1 to 14 and 19 to 25).
    /// </summary>
    public class WindowsShortcutsModel : ChoiceModel<ShortcutItem>
    {
        public WindowsShortcutsModel() : base(
            (1, WindowsShortcutAssignmentType.ALT_F4), (2, WindowsShortcutAssignmentType.ALT_TAB), (3, WindowsShortcutAssignmentType.ALT_TAB_BACKWARD),
            (4, WindowsShortcutAssignmentType.ALT_TAB_FORWARD), (5, WindowsShortcutAssignmentType.ALT_TAB_MENU), (6, WindowsShortcutAssignmentType.Alt_Shift_Tab),
            (7, WindowsShortcutAssignmentType.CURSOR_SIZE), (8, WindowsShortcutAssignmentType.Collaborative_Translation),
            (9, WindowsShortcutAssignmentType.Change_Keyboard_Lanaguage), (10, WindowsShortcutAssignmentType.Change_Text_Writing_Direction),
            (11, WindowsShortcutAssignmentType.CONTRAST_CHANGE), (12, WindowsShortcutAssignmentType.Copy), (13, WindowsShortcutAssignmentType.Cut),
            (14, WindowsShortcutAssignmentType.Previous_Input_Language), (19, WindowsShortcutAssignmentType.Paste),
            (20, WindowsShortcutAssignmentType.Paste_As_Plain_Text), (21, WindowsShortcutAssignmentType.Paste_Special), (22, WindowsShortcutAssignmentType.Redo),
            (23, WindowsShortcutAssignmentType.Undo), (24, WindowsShortcutAssignmentType.Enter), (25, WindowsShortcutAssignmentType.Space))
        {
        }

        public List<ShortcutItem> ShortcutsList
        {
            get
            {
                return choices;
            }

            set
            {
                Set(ref choices, value);
            }
        }

        public ShortcutItem SelectedShortcut
        {
            get
            {
                return selected;
            }

            set
            {
                Set(ref selected, value);
            }
        }
    }

    /// <summary>
    /// X and Y sensitivity of a stage.
    /// </summary>
    public class SensitivityStage : NotifyBase
    {
        private bool isXYSensitivityEnabled;
        private int xValue;
        private int yValue;

        /// <summary>
        /// True when X and Y are set separately.
        /// </summary>
        public bool IsXYSensitivityEnabled
        {
            get
            {
                return isXYSensitivityEnabled;
            }

            set
            {
                Set(ref isXYSensitivityEnabled, value);
            }
        }

        public int XValue
        {
            get
            {
                return xValue;
            }

            set
            {
                Set(ref xValue, value);
            }
        }

        public int YValue
        {
            get
            {
                return yValue;
            }

            set
            {
                Set(ref yValue, value);
            }
        }
    }

    /// <summary>
    /// The button changes the sensitivity. Type ids: 1 stage up, 2 stage down, 3 on the fly, 4 clutch
    /// (custom X/Y), 5 cycle up, 6 cycle down (the plug-in's id 0, default, is a type the save path
    /// cannot store). The texts are those the save path compares.
    /// </summary>
    public class SensitivityModel : ChoiceModel<SensitivityTypeItem>
    {
        private SensitivityStage stage = new SensitivityStage();
        private ObservableCollection<SensitivityStage> sensitivityStages = new ObservableCollection<SensitivityStage>();

        /// <param name="isDualMode">True leaves out the on-the-fly type (id 3), which the HyperShift layer does not offer.</param>
        public SensitivityModel(bool isDualMode) : base(
            (1, SensitivityAssignmentType.SENSITIVITY_UP), (2, SensitivityAssignmentType.SENSITIVITY_DOWN),
            (3, SensitivityAssignmentType.TOGGLE_SENSITIVITY), (4, SensitivityAssignmentType.CUSTOM_DPI),
            (5, SensitivityAssignmentType.X_AXIS_DOWN), (6, SensitivityAssignmentType.Y_AXIS_DOWN))
        {
            choices.RemoveAll(t => isDualMode && t.TypeId == 3);
        }

        public List<SensitivityTypeItem> SensitivityTypes
        {
            get
            {
                return choices;
            }

            set
            {
                Set(ref choices, value);
            }
        }

        public SensitivityTypeItem SelectedType
        {
            get
            {
                return selected;
            }

            set
            {
                Set(ref selected, value);
            }
        }

        /// <summary>
        /// The X and Y sensitivity the assignment sets.
        /// </summary>
        public SensitivityStage Stage
        {
            get
            {
                return stage;
            }

            set
            {
                Set(ref stage, value);
            }
        }

        /// <summary>
        /// The device's sensitivity stages.
        /// </summary>
        public ObservableCollection<SensitivityStage> SensitivityStages
        {
            get
            {
                return sensitivityStages;
            }

            set
            {
                Set(ref sensitivityStages, value);
            }
        }

        /// <summary>
        /// Keeps only the types a scroll button offers (increase and decrease) and, for a saved
        /// assignment ("type|..."), selects its type (null when it is not among them).
        /// </summary>
        public void SetSensitivityTypesForScroll(string assignment)
        {
            SensitivityTypes = SensitivityTypes.Where(t => t.TypeId == 1 || t.TypeId == 2).ToList();
            if (!string.IsNullOrEmpty(assignment))
            {
                string type = assignment.Split('|')[0];
                SelectedType = SensitivityTypes.Find(t => t.Type.ToUpper() == type.ToUpper());
            }
        }

        protected override void CopyParts()
        {
            base.CopyParts();
            stage = stage == null ? null : new SensitivityStage { IsXYSensitivityEnabled = stage.IsXYSensitivityEnabled, XValue = stage.XValue, YValue = stage.YValue };
            sensitivityStages = CopyList(sensitivityStages);
        }

        protected override bool HasSameValues(IBaseModel other)
        {
            SensitivityModel objOther = (SensitivityModel)other;
            return base.HasSameValues(other)
                && Stage?.IsXYSensitivityEnabled == objOther.Stage?.IsXYSensitivityEnabled
                && Stage?.XValue == objOther.Stage?.XValue
                && Stage?.YValue == objOther.Stage?.YValue;
        }
    }

    /// <summary>
    /// The button plays a macro.
    /// </summary>
    public class MacrosConfigrationModel : ModelBase
    {
        private List<Macro> availableMacros = new List<Macro>();
        private ObservableCollection<PlaybackOption> playbackOptions;
        private PlaybackOption selectedPlybackOption;
        private Macro selectedMacro;
        private Macro newMacro;
        private int repeatCount = 1;

        /// <summary>
        /// Playback options ids 0 to 3, the stored MacroPlaybackOption values the reload gives as Id,
        /// with the GetLocalizedValue texts the save path compares; the macro panel adds id 4 (play
        /// sequence) for extended macros.
        /// </summary>
        public MacrosConfigrationModel()
        {
            playbackOptions = new ObservableCollection<PlaybackOption>(LocalizedItem.Create<PlaybackOption>(
                ((int)PlayBackOptionsEnum.NormalPlayback, PlayBackOptionsEnum.NormalPlayback), ((int)PlayBackOptionsEnum.RepeatWhileHold, PlayBackOptionsEnum.RepeatWhileHold),
                ((int)PlayBackOptionsEnum.ToggleRepeat, PlayBackOptionsEnum.ToggleRepeat), ((int)PlayBackOptionsEnum.RepeatUntilStop, PlayBackOptionsEnum.RepeatUntilStop)));
            selectedPlybackOption = playbackOptions[0];
        }

        /// <summary>
        /// The macros to choose from (names and ids).
        /// </summary>
        public List<Macro> AvailableMacros
        {
            get
            {
                return availableMacros;
            }

            set
            {
                Set(ref availableMacros, value);
            }
        }

        public ObservableCollection<PlaybackOption> PlaybackOptions
        {
            get
            {
                return playbackOptions;
            }

            set
            {
                Set(ref playbackOptions, value);
            }
        }

        public PlaybackOption SelectedPlybackOption
        {
            get
            {
                return selectedPlybackOption;
            }

            set
            {
                Set(ref selectedPlybackOption, value);
            }
        }

        public Macro SelectedMacro
        {
            get
            {
                return selectedMacro;
            }

            set
            {
                Set(ref selectedMacro, value);
            }
        }

        /// <summary>
        /// A macro just recorded in the panel, to be assigned to the focused button.
        /// </summary>
        public Macro NewMacro
        {
            get
            {
                return newMacro;
            }

            set
            {
                Set(ref newMacro, value);
            }
        }

        public int RepeatCount
        {
            get
            {
                return repeatCount;
            }

            set
            {
                Set(ref repeatCount, value);
            }
        }

        public override void UpdateTranslations()
        {
            UpdateItems(PlaybackOptions, SelectedPlybackOption);
        }

        protected override void CopyParts()
        {
            availableMacros = CopyList(availableMacros);
            List<PlaybackOption> objOptions = CopyItems(playbackOptions, ref selectedPlybackOption);
            playbackOptions = objOptions == null ? null : new ObservableCollection<PlaybackOption>(objOptions);
        }

        protected override bool HasSameValues(IBaseModel other)
        {
            MacrosConfigrationModel objOther = (MacrosConfigrationModel)other;
            return Equals(SelectedMacro, objOther.SelectedMacro) && SameText(SelectedPlybackOption, objOther.SelectedPlybackOption) && RepeatCount == objOther.RepeatCount;
        }
    }

    /// <summary>
    /// The button switches the lighting to a lightpac.
    /// </summary>
    public class SwitchLightingModel : ModelBase
    {
        private List<LightingEffects> allLightpacs = new List<LightingEffects>();
        private LightingEffects selectedLightpac;

        public List<LightingEffects> AllLightpacs
        {
            get
            {
                return allLightpacs;
            }

            set
            {
                Set(ref allLightpacs, value);
            }
        }

        public LightingEffects SelectedLightpac
        {
            get
            {
                return selectedLightpac;
            }

            set
            {
                Set(ref selectedLightpac, value);
            }
        }

        protected override void CopyParts()
        {
            allLightpacs = CopyList(allLightpacs);
        }

        protected override bool HasSameValues(IBaseModel other)
        {
            return Equals(SelectedLightpac, ((SwitchLightingModel)other).SelectedLightpac);
        }
    }

    /// <summary>
    /// The button switches to another profile of this device or navigates the profiles.
    /// </summary>
    public class SwitchProfileModel : ModelBase
    {
        private List<Profile> allProfiles = new List<Profile>();
        private Profile selectedProfile;
        private InterDevice_ProfileNavigationAssignment selectedProfileAction = (InterDevice_ProfileNavigationAssignment)InterdeviceModel.noAction;
        private List<LightingEffects> lightPacs = new LightingEffectsClient().LoadLightPacsSync();
        private LightingEffects selectedLightPac;
        private bool switchLightpacsProfile;
        private bool isCallBackFromEdit;

        /// <summary>
        /// The other profiles of the device.
        /// </summary>
        public List<Profile> AllProfiles
        {
            get
            {
                return allProfiles;
            }

            set
            {
                Set(ref allProfiles, value);
            }
        }

        public Profile SelectedProfile
        {
            get
            {
                return selectedProfile;
            }

            set
            {
                Set(ref selectedProfile, value);
            }
        }

        /// <summary>
        /// The chosen action; -1 (Minimum_Invalid_Value) until one is chosen.
        /// </summary>
        public InterDevice_ProfileNavigationAssignment SelectedProfileAction
        {
            get
            {
                return selectedProfileAction;
            }

            set
            {
                Set(ref selectedProfileAction, value);
            }
        }

        /// <summary>
        /// The lightpacs to switch along with the profile: the stored ones (the plug-in looks a saved one up here).
        /// </summary>
        public List<LightingEffects> LightPacs
        {
            get
            {
                return lightPacs;
            }

            set
            {
                Set(ref lightPacs, value);
            }
        }

        public LightingEffects SelectedLightPac
        {
            get
            {
                return selectedLightPac;
            }

            set
            {
                Set(ref selectedLightPac, value);
            }
        }

        /// <summary>
        /// True when the lighting switches along with the profile.
        /// </summary>
        public bool SwitchLightpacsProfile
        {
            get
            {
                return switchLightpacsProfile;
            }

            set
            {
                Set(ref switchLightpacsProfile, value);
            }
        }

        /// <summary>
        /// True while the panel itself sets the lightpac, which is not a user edit.
        /// </summary>
        public bool IsCallBackFromEdit
        {
            get
            {
                return isCallBackFromEdit;
            }

            set
            {
                Set(ref isCallBackFromEdit, value);
            }
        }

        protected override void CopyParts()
        {
            allProfiles = CopyList(allProfiles);
            lightPacs = CopyList(lightPacs);
        }

        protected override bool HasSameValues(IBaseModel other)
        {
            SwitchProfileModel objOther = (SwitchProfileModel)other;
            return Equals(SelectedProfile, objOther.SelectedProfile) && SelectedProfileAction == objOther.SelectedProfileAction
                && Equals(SelectedLightPac, objOther.SelectedLightPac) && SwitchLightpacsProfile == objOther.SwitchLightpacsProfile;
        }
    }

    /// <summary>
    /// The button acts on another connected device: its sensitivity, its profile or its keymap.
    /// Raises "IsSensitivityChanged" when its sensitivity model changes and
    /// "IsDevicesCollectionChanged" when the connected devices change.
    /// </summary>
    public class InterdeviceModel : ModelBase
    {
        /// <summary>
        /// The value of SelectedProfileAction while no action is chosen.
        /// </summary>
        internal const int noAction = -1;

        private ObservableCollection<ConnectedDevice> connectedDevices;
        // A new model's device is blank: the reload of a saved assignment fills in its ids.
        private ConnectedDevice selectedDevice = new ConnectedDevice { Device = new Device() };
        private bool isSelectedDeviceMapped;
        private ObservableCollection<InterdeviceOptions> options = new ObservableCollection<InterdeviceOptions>(LocalizedItem.Create<InterdeviceOptions>(
            (0, "INTERDEVICE_OPTION_SENSITIVITY"), (1, "INTERDEVICE_OPTION_SWITCHPROFILE"), (2, "INTERDEVICE_OPTION_SWITCHKEYMAP")));

        private InterdeviceOptions selectedOption;
        private SensitivityModel objSensitivityModel;
        private List<Profile> deviceProfiles = new List<Profile>();
        private Profile selectedProfile;
        private List<Keymapping> keyMappingProfiles = new List<Keymapping>();
        private Keymapping selectedKeyMappingProfile;
        private InterDevice_ProfileNavigationAssignment selectedProfileAction = (InterDevice_ProfileNavigationAssignment)noAction;
        private LightingEffects selectedLightPac;
        private bool switchLightpacsProfile;
        private bool switchLightpacsKeymap;
        private bool showKeymaps;
        private bool valuesToBeLoaded;
        private bool isCallBackFromEdit;

        /// <param name="isDualMode">Passed to the sensitivity model: true leaves out the on-the-fly type.</param>
        public InterdeviceModel(bool isDualMode)
        {
            ObjSensitivityModel = new SensitivityModel(isDualMode);
            ConnectedDevices = new ObservableCollection<ConnectedDevice>();
            // The first option (sensitivity) is chosen until another one is picked or loaded.
            selectedOption = options[0];
        }

        public ObservableCollection<ConnectedDevice> ConnectedDevices
        {
            get
            {
                return connectedDevices;
            }

            set
            {
                if (connectedDevices != null)
                {
                    connectedDevices.CollectionChanged -= ConnectedDevices_CollectionChanged;
                }
                Set(ref connectedDevices, value);
                if (connectedDevices != null)
                {
                    connectedDevices.CollectionChanged += ConnectedDevices_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// The target device. Picking a connected one loads its profiles into DeviceProfiles and
        /// selects its active profile (a saved assignment then sets its own profile).
        /// </summary>
        public ConnectedDevice SelectedDevice
        {
            get
            {
                return selectedDevice;
            }

            set
            {
                bool isOtherDevice = !ReferenceEquals(selectedDevice, value);
                Set(ref selectedDevice, value);
                if (isOtherDevice && value?.Enabled == true && value.Device != null)
                {
                    ProfileControllerClient objClient = new ProfileControllerClient();
                    DeviceProfiles = objClient.GetProfilesByDeviceHandle(value.Device.Handle);
                    SelectedProfile = objClient.GetActiveProfileByDeviceHandle(value.Device.Handle);
                }
            }
        }

        /// <summary>
        /// True when the device comes from a saved assignment.
        /// </summary>
        public bool IsSelectedDeviceMapped
        {
            get
            {
                return isSelectedDeviceMapped;
            }

            set
            {
                Set(ref isSelectedDeviceMapped, value);
            }
        }

        /// <summary>
        /// The options; a new list keeps the chosen option as its entry of the same text.
        /// </summary>
        public ObservableCollection<InterdeviceOptions> Options
        {
            get
            {
                return options;
            }

            set
            {
                Set(ref options, value);
                selectedOption = value?.FirstOrDefault(o => SameText(o, selectedOption)) ?? selectedOption;
            }
        }

        /// <summary>
        /// The chosen option; the entry of Options with its text, when there is one.
        /// </summary>
        public InterdeviceOptions SelectedOption
        {
            get
            {
                return selectedOption;
            }

            set
            {
                Set(ref selectedOption, Options?.FirstOrDefault(o => SameText(o, value)) ?? value);
            }
        }

        /// <summary>
        /// The sensitivity set on the other device.
        /// </summary>
        public SensitivityModel ObjSensitivityModel
        {
            get
            {
                return objSensitivityModel;
            }

            set
            {
                if (objSensitivityModel != null)
                {
                    objSensitivityModel.PropertyChanged -= ObjSensitivityModel_PropertyChanged;
                }
                Set(ref objSensitivityModel, value);
                if (objSensitivityModel != null)
                {
                    objSensitivityModel.PropertyChanged += ObjSensitivityModel_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// The profiles of the other device.
        /// </summary>
        public List<Profile> DeviceProfiles
        {
            get
            {
                return deviceProfiles;
            }

            set
            {
                Set(ref deviceProfiles, value);
            }
        }

        /// <summary>
        /// The profile of the other device; the entry of DeviceProfiles with its id, when there is one.
        /// </summary>
        public Profile SelectedProfile
        {
            get
            {
                return selectedProfile;
            }

            set
            {
                Set(ref selectedProfile, DeviceProfiles?.FirstOrDefault(p => p.Equals(value)) ?? value);
            }
        }

        /// <summary>
        /// The keymaps of the other device.
        /// </summary>
        public List<Keymapping> KeyMappingProfiles
        {
            get
            {
                return keyMappingProfiles;
            }

            set
            {
                Set(ref keyMappingProfiles, value);
            }
        }

        public Keymapping SelectedKeyMappingProfile
        {
            get
            {
                return selectedKeyMappingProfile;
            }

            set
            {
                Set(ref selectedKeyMappingProfile, value);
            }
        }

        /// <summary>
        /// The chosen action; -1 (Minimum_Invalid_Value) until one is chosen.
        /// </summary>
        public InterDevice_ProfileNavigationAssignment SelectedProfileAction
        {
            get
            {
                return selectedProfileAction;
            }

            set
            {
                Set(ref selectedProfileAction, value);
            }
        }

        public LightingEffects SelectedLightPac
        {
            get
            {
                return selectedLightPac;
            }

            set
            {
                Set(ref selectedLightPac, value);
            }
        }

        /// <summary>
        /// True when the lighting switches along with the profile.
        /// </summary>
        public bool SwitchLightpacsProfile
        {
            get
            {
                return switchLightpacsProfile;
            }

            set
            {
                Set(ref switchLightpacsProfile, value);
            }
        }

        /// <summary>
        /// True when the lighting switches along with the keymap.
        /// </summary>
        public bool SwitchLightpacsKeymap
        {
            get
            {
                return switchLightpacsKeymap;
            }

            set
            {
                Set(ref switchLightpacsKeymap, value);
            }
        }

        public bool ShowKeymaps
        {
            get
            {
                return showKeymaps;
            }

            set
            {
                Set(ref showKeymaps, value);
            }
        }

        /// <summary>
        /// True when the panel loads the values of a saved assignment.
        /// </summary>
        public bool ValuesToBeLoaded
        {
            get
            {
                return valuesToBeLoaded;
            }

            set
            {
                Set(ref valuesToBeLoaded, value);
            }
        }

        /// <summary>
        /// True while the panel itself sets the lightpac, which is not a user edit.
        /// </summary>
        public bool IsCallBackFromEdit
        {
            get
            {
                return isCallBackFromEdit;
            }

            set
            {
                Set(ref isCallBackFromEdit, value);
            }
        }

        public override void UpdateTranslations()
        {
            // The selected option may be made outside the list; it takes the new text of the
            // list entry that had the same text.
            InterdeviceOptions objMatch = Options?.FirstOrDefault(o => SameText(o, SelectedOption));
            UpdateItems(Options, SelectedOption);
            if (objMatch != null && SelectedOption != null)
            {
                SelectedOption.Option = objMatch.Option;
            }
            ObjSensitivityModel?.UpdateTranslations();
        }

        protected override void CopyParts()
        {
            List<InterdeviceOptions> objOptions = CopyItems(options, ref selectedOption);
            options = objOptions == null ? null : new ObservableCollection<InterdeviceOptions>(objOptions);
            deviceProfiles = CopyList(deviceProfiles);
            keyMappingProfiles = CopyList(keyMappingProfiles);
            // The setters move the listeners to the copied parts.
            ObjSensitivityModel = (SensitivityModel)objSensitivityModel?.Copy();
            ConnectedDevices = CopyList(connectedDevices);
        }

        protected override bool HasSameValues(IBaseModel other)
        {
            InterdeviceModel objOther = (InterdeviceModel)other;
            return Equals(SelectedDevice, objOther.SelectedDevice) && SameText(SelectedOption, objOther.SelectedOption)
                && SelectedProfileAction == objOther.SelectedProfileAction && Equals(SelectedProfile, objOther.SelectedProfile)
                && Equals(SelectedKeyMappingProfile, objOther.SelectedKeyMappingProfile) && Equals(SelectedLightPac, objOther.SelectedLightPac)
                && SwitchLightpacsProfile == objOther.SwitchLightpacsProfile && SwitchLightpacsKeymap == objOther.SwitchLightpacsKeymap
                && (ObjSensitivityModel == null ? objOther.ObjSensitivityModel == null : ObjSensitivityModel.Compare(objOther.ObjSensitivityModel));
        }

        private void ObjSensitivityModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("IsSensitivityChanged");
        }

        private void ConnectedDevices_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("IsDevicesCollectionChanged");
        }
    }
}
