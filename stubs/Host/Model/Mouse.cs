// Stand-in for the host library Ixtelin.Synapse3.Model: the mouse, its profiles, its on-board memory
// slots and the plug-in description.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Contract.Common;

namespace Ixtelin.Synapse3.Model
{
    /// <summary>
    /// The mouse: its profiles, the selected one, handedness and the state of the customize panels.
    /// </summary>
    public class MouseModel : NotifyBase
    {
        private MouseProfile selectedProfile;
        private ObservableCollection<MouseProfile> getProfileList = new ObservableCollection<MouseProfile>();
        private ObservableCollection<MouseOnBoardMemory> mouseOnBoardMemoryList = new ObservableCollection<MouseOnBoardMemory>();
        private bool isRightHanded = true;
        private string buttonActionName = string.Empty;
        private bool isButtonListVisible;
        private bool isButtonActionVisible;
        private bool isFromMacro;
        private bool isCallFromUI = true;
        private bool isCallFromRemoveProfile;

        public MouseProfile SelectedProfile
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

        public ObservableCollection<MouseProfile> GetProfileList
        {
            get
            {
                return getProfileList;
            }

            set
            {
                Set(ref getProfileList, value);
            }
        }

        /// <summary>
        /// The on-board memory slots of the device.
        /// </summary>
        public ObservableCollection<MouseOnBoardMemory> MouseOnBoardMemoryList
        {
            get
            {
                return mouseOnBoardMemoryList;
            }

            set
            {
                Set(ref mouseOnBoardMemoryList, value);
            }
        }

        public bool IsRightHanded
        {
            get
            {
                return isRightHanded;
            }

            set
            {
                Set(ref isRightHanded, value);
            }
        }

        /// <summary>
        /// The key of the button picked on the device view.
        /// </summary>
        public string ButtonActionName
        {
            get
            {
                return buttonActionName;
            }

            set
            {
                Set(ref buttonActionName, value);
            }
        }

        public bool IsButtonListVisible
        {
            get
            {
                return isButtonListVisible;
            }

            set
            {
                Set(ref isButtonListVisible, value);
            }
        }

        public bool IsButtonActionVisible
        {
            get
            {
                return isButtonActionVisible;
            }

            set
            {
                Set(ref isButtonActionVisible, value);
            }
        }

        /// <summary>
        /// True while a macro is being handled.
        /// </summary>
        public bool IsFromMacro
        {
            get
            {
                return isFromMacro;
            }

            set
            {
                Set(ref isFromMacro, value);
            }
        }

        /// <summary>
        /// True when a profile selection comes from the user (the resting state).
        /// </summary>
        public bool IsCallFromUI
        {
            get
            {
                return isCallFromUI;
            }

            set
            {
                Set(ref isCallFromUI, value);
            }
        }

        /// <summary>
        /// True while a profile is being removed or reloaded.
        /// </summary>
        public bool IsCallFromRemoveProfile
        {
            get
            {
                return isCallFromRemoveProfile;
            }

            set
            {
                Set(ref isCallFromRemoveProfile, value);
            }
        }
    }

    /// <summary>
    /// One profile of the mouse with its button groups and settings.
    /// </summary>
    public class MouseProfile : NotifyBase
    {
        private Profile deviceProfile;
        private string profileNameLocal = string.Empty;
        private ObservableCollection<ButtonGroup> getSetButtonGroup = new ObservableCollection<ButtonGroup>();
        private bool isDualMode;
        private bool isTopViewActive;

        /// <summary>
        /// The profile as the service stores it.
        /// </summary>
        public Profile DeviceProfile
        {
            get
            {
                return deviceProfile;
            }

            set
            {
                Set(ref deviceProfile, value);
            }
        }

        /// <summary>
        /// The profile name shown and edited here.
        /// </summary>
        public string ProfileNameLocal
        {
            get
            {
                return profileNameLocal;
            }

            set
            {
                Set(ref profileNameLocal, value);
            }
        }

        public ObservableCollection<ButtonGroup> GetSetButtonGroup
        {
            get
            {
                return getSetButtonGroup;
            }

            set
            {
                Set(ref getSetButtonGroup, value);
            }
        }

        /// <summary>
        /// True while the HyperShift layer is edited.
        /// </summary>
        public bool IsDualMode
        {
            get
            {
                return isDualMode;
            }

            set
            {
                Set(ref isDualMode, value);
            }
        }

        public bool IsTopViewActive
        {
            get
            {
                return isTopViewActive;
            }

            set
            {
                Set(ref isTopViewActive, value);
            }
        }

        public ProfileBrightness GetBrightness { get; } = new ProfileBrightness();

        /// <summary>
        /// The sensitivity and polling-rate model of the profile's device.
        /// </summary>
        public ProfilePollingRate GetSensitivityPollingRate
        {
            get
            {
                return ProfilePollingRate.Of(DeviceProfile);
            }
        }

        /// <summary>
        /// The profile's texts come from the service and the data file; this makes bound views read
        /// all of them again, so localizing bindings show the new language.
        /// </summary>
        public void UpdateTranslations()
        {
            OnPropertyChanged(string.Empty);
        }
    }

    /// <summary>
    /// Brightness state of a profile.
    /// </summary>
    public class ProfileBrightness : NotifyBase
    {
        private bool isAnimation;

        /// <summary>
        /// True while the brightness animation runs.
        /// </summary>
        public bool IsAnimation
        {
            get
            {
                return isAnimation;
            }

            set
            {
                Set(ref isAnimation, value);
            }
        }
    }

    /// <summary>
    /// Sensitivity stages and polling rate of a mouse, the DataContext of the performance controls.
    /// One for all profiles of a device, holding the values of the profile last loaded (MouseVM
    /// loads the selected one's). A new polling rate is written to that profile at once, the stages
    /// by SaveStages.
    /// </summary>
    public class ProfilePollingRate : NotifyBase
    {
        private static readonly Dictionary<long, ProfilePollingRate> devices = new Dictionary<long, ProfilePollingRate>();
        private Profile profile;
        private int pollingRate = 1000;
        private ObservableCollection<SensitivityStage> stages = new ObservableCollection<SensitivityStage>();

        /// <summary>
        /// Reports per second.
        /// </summary>
        public int PollingRate
        {
            get
            {
                return pollingRate;
            }

            set
            {
                if (value != pollingRate && profile != null)
                {
                    new SensitivityClient().SetPollingRate(profile, value);
                }
                Set(ref pollingRate, value);
            }
        }

        /// <summary>
        /// The sensitivity stages; XValue is the stage's DPI.
        /// </summary>
        public ObservableCollection<SensitivityStage> Stages
        {
            get
            {
                return stages;
            }

            set
            {
                Set(ref stages, value);
            }
        }

        /// <summary>
        /// The model of the profile's device.
        /// </summary>
        internal static ProfilePollingRate Of(Profile profile)
        {
            lock (devices)
            {
                return devices.GetOrAdd(profile?.Device?.Handle ?? 0);
            }
        }

        /// <summary>
        /// Reads the profile's stages and polling rate from the service.
        /// </summary>
        public void Load(Profile profile)
        {
            this.profile = profile;
            SensitivityClient objClient = new SensitivityClient();
            Stages = new ObservableCollection<SensitivityStage>(objClient.GetDpiStages(profile).Select(d => new SensitivityStage { XValue = d, YValue = d }));
            pollingRate = objClient.GetPollingRate(profile);
            OnPropertyChanged(nameof(PollingRate));
        }

        /// <summary>
        /// Writes the stages to the loaded profile in the service.
        /// </summary>
        public void SaveStages()
        {
            if (profile != null)
            {
                new SensitivityClient().SetDpiStages(profile, Stages.Select(s => s.XValue).ToList());
            }
        }
    }

    /// <summary>
    /// An on-board memory slot of the device and the profile it holds.
    /// </summary>
    public class MouseOnBoardMemory : NotifyBase
    {
        private int index;
        private MouseProfile profile;
        private bool isEnabled = true;

        public int Index
        {
            get
            {
                return index;
            }

            set
            {
                Set(ref index, value);
            }
        }

        public MouseProfile Profile
        {
            get
            {
                return profile;
            }

            set
            {
                Set(ref profile, value);
            }
        }

        /// <summary>
        /// False while the device is writing the slot.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }

            set
            {
                Set(ref isEnabled, value);
            }
        }
    }

    /// <summary>
    /// A plug-in (module) of the host.
    /// </summary>
    public class PluginModel : NotifyBase
    {
        private string name;
        private string pluginCode;
        private string type;

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                Set(ref name, value);
            }
        }

        public string PluginCode
        {
            get
            {
                return pluginCode;
            }

            set
            {
                Set(ref pluginCode, value);
            }
        }

        public string Type
        {
            get
            {
                return type;
            }

            set
            {
                Set(ref type, value);
            }
        }
    }
}
