// Stand-in for the background service's Contract.Common library (device, profile and service clients).
// The service is replaced by one plain in-memory store (Store) shared by every client instance.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Contract.Common
{
    using Contract.MappingsLib;

    /// <summary>
    /// A device known to the service.
    /// </summary>
    public class Device
    {
        public long Handle { get; set; }

        public string Name { get; set; }

        public ushort Product_ID { get; set; }

        public ushort Edition_ID { get; set; }
    }

    /// <summary>
    /// A device with its keyboard layout.
    /// </summary>
    public class DeviceInfo : Device
    {
        public string Layout { get; set; }
    }

    /// <summary>
    /// A device offered as an inter-device target; sorts by name.
    /// </summary>
    public class ConnectedDevice : IComparable<ConnectedDevice>
    {
        public Device Device { get; set; }

        public bool Enabled { get; set; }

        public int CompareTo(ConnectedDevice other)
        {
            return string.Compare(Device?.Name, other?.Device?.Name, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// A device profile. Two profiles are equal when their ProfileId is.
    /// </summary>
    public class Profile
    {
        public Guid ProfileId { get; set; }

        public string Name { get; set; }

        public Device Device { get; set; }

        /// <summary>
        /// A copy of this profile (it shares the Device).
        /// </summary>
        public Profile Clone()
        {
            return (Profile)MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            return obj is Profile other && other.ProfileId == ProfileId;
        }

        public override int GetHashCode()
        {
            return ProfileId.GetHashCode();
        }

        public static bool operator ==(Profile first, Profile second)
        {
            return first is null ? second is null : first.Equals(second);
        }

        public static bool operator !=(Profile first, Profile second)
        {
            return !(first == second);
        }
    }

    /// <summary>
    /// Profiles of a device: lists them, tells the active one and activates one.
    /// </summary>
    public class ProfileControllerClient : IDisposable
    {
        /// <summary>
        /// Copies of the device's profiles.
        /// </summary>
        public List<Profile> GetProfilesByDeviceHandle(long handle)
        {
            lock (Store.sync)
            {
                return Store.For(handle).Profiles.Select(p => p.Clone()).ToList();
            }
        }

        /// <summary>
        /// A copy of the device's active profile.
        /// </summary>
        public Profile GetActiveProfileByDeviceHandle(long handle)
        {
            lock (Store.sync)
            {
                return Store.For(handle).ActiveProfile.Clone();
            }
        }

        /// <summary>
        /// Makes the profile the active one of its device and reports OnEventSetProfileChanged.
        /// False when the profile is not one of its device's profiles.
        /// </summary>
        public bool Set(Profile profile)
        {
            Device objDevice;
            lock (Store.sync)
            {
                if (profile?.Device == null)
                {
                    return false;
                }
                DeviceRecord record = Store.For(profile.Device);
                if (!record.Profiles.Contains(profile))
                {
                    return false;
                }
                record.ActiveProfileId = profile.ProfileId;
                objDevice = record.Device;
            }
            DeviceEventsClient.getInstance().RaiseSetProfileChanged(objDevice, profile.ProfileId);
            return true;
        }

        /// <summary>
        /// Adds a new profile to its device, with the device's default mappings (and default
        /// sensitivity settings). False when the device already has it.
        /// </summary>
        public bool Add(Profile profile)
        {
            lock (Store.sync)
            {
                DeviceRecord record = Store.For(profile.Device);
                if (record.Profiles.Contains(profile))
                {
                    return false;
                }
                record.Profiles.Add(new Profile { ProfileId = profile.ProfileId, Name = profile.Name, Device = record.Device });
                record.Reset(profile.ProfileId);
                return true;
            }
        }

        /// <summary>
        /// Puts the profile's mappings back to the device's default mappings. False when the
        /// profile is not one of its device's profiles.
        /// </summary>
        public bool Reset(Profile profile)
        {
            lock (Store.sync)
            {
                DeviceRecord record = Store.For(profile.Device);
                if (!record.Profiles.Contains(profile))
                {
                    return false;
                }
                record.Reset(profile.ProfileId);
                return true;
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Sensitivity settings of a device's profiles: the DPI stages and the polling rate.
    /// </summary>
    public class SensitivityClient : IDisposable
    {
        /// <summary>
        /// The DPI of each sensitivity stage of the profile.
        /// </summary>
        public List<int> GetDpiStages(Profile profile)
        {
            lock (Store.sync)
            {
                return new List<int>(Store.For(profile.Device).SettingsOf(profile.ProfileId).DpiStages);
            }
        }

        /// <summary>
        /// Stores the profile's DPI stages and reports OnEventSetDpiStagesChanged.
        /// </summary>
        public void SetDpiStages(Profile profile, List<int> dpiStages)
        {
            Device objDevice;
            lock (Store.sync)
            {
                DeviceRecord record = Store.For(profile.Device);
                record.SettingsOf(profile.ProfileId).DpiStages = new List<int>(dpiStages);
                objDevice = record.Device;
            }
            DeviceEventsClient.getInstance().RaiseSetDpiStagesChanged(objDevice, profile.ProfileId);
        }

        /// <summary>
        /// The profile's polling rate (reports per second).
        /// </summary>
        public int GetPollingRate(Profile profile)
        {
            lock (Store.sync)
            {
                return Store.For(profile.Device).SettingsOf(profile.ProfileId).PollingRate;
            }
        }

        public void SetPollingRate(Profile profile, int pollingRate)
        {
            lock (Store.sync)
            {
                Store.For(profile.Device).SettingsOf(profile.ProfileId).PollingRate = pollingRate;
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The service's device events (one instance). Events are raised on a worker thread, as a
    /// service callback would be.
    /// </summary>
    public class DeviceEventsClient
    {
        /// <summary>
        /// Index reported with a DPI stages write (the DPI-stage entry of the plug-in's error list).
        /// </summary>
        private const int dpiStagesIndex = 1;

        /// <summary>
        /// Index reported with a mapping write (the button-mapping entry of the plug-in's error list).
        /// </summary>
        private const int mappingsIndex = 2;

        private static readonly DeviceEventsClient instance = new DeviceEventsClient();

        private DeviceEventsClient()
        {
        }

        /// <summary>
        /// The device switched profile by itself (device, new active profile id).
        /// </summary>
        public event Action<Device, Guid> OnProfileChanged;

        /// <summary>
        /// A profile was activated (device, profile id, success).
        /// </summary>
        public event Action<Device, Guid, bool> OnEventSetProfileChanged;

        /// <summary>
        /// A profile was renamed (device, profile id, success).
        /// </summary>
        public event Action<Device, Guid, bool> OnEventRenameProfileChanged;

        /// <summary>
        /// A profile was added to an on-board memory slot (device, slot index, profile id, success).
        /// </summary>
        public event Action<Device, int, Guid, bool> OnEventAddProfileChanged;

        /// <summary>
        /// A profile was deleted from an on-board memory slot (device, slot index, profile id, success).
        /// </summary>
        public event Action<Device, int, Guid, bool> OnEventDeleteProfileChanged;

        /// <summary>
        /// The DPI was written (device, index, profile id, success).
        /// </summary>
        public event Action<Device, int, Guid, bool> OnEventSetDpiChanged;

        /// <summary>
        /// The DPI stages were written (device, index, profile id, success).
        /// </summary>
        public event Action<Device, int, Guid, bool> OnEventSetDpiStagesChanged;

        /// <summary>
        /// Mappings were written (device, index, profile id, the mappings written, success).
        /// </summary>
        public event Action<Device, int, Guid, Mappings, bool> OnEventSetMappingsChanged;

        /// <summary>
        /// The on-board memory was reset (device, success).
        /// </summary>
        public event Action<Device, bool> OnEventResetOnboardMemChanged;

        /// <summary>
        /// The on-board memory finished loading (device).
        /// </summary>
        public event Action<Device> OnEventLoadingOnboardMemCompleted;

        /// <summary>
        /// A profile was imported from on-board memory (device, profile id).
        /// </summary>
        public event Action<Device, Guid> OnEventOBMImportProfileCompleted;

        public static DeviceEventsClient getInstance()
        {
            return instance;
        }

        internal void RaiseSetProfileChanged(Device device, Guid profileId)
        {
            Action<Device, Guid, bool> handler = OnEventSetProfileChanged;
            Task.Run(() => handler?.Invoke(device, profileId, true));
        }

        /// <summary>
        /// Reports a profile switch made on the device: OnProfileChanged, then
        /// OnEventSetProfileChanged once the switch is done.
        /// </summary>
        internal void RaiseProfileChanged(Device device, Guid profileId)
        {
            Action<Device, Guid> handler = OnProfileChanged;
            Action<Device, Guid, bool> setHandler = OnEventSetProfileChanged;
            Task.Run(() =>
            {
                handler?.Invoke(device, profileId);
                setHandler?.Invoke(device, profileId, true);
            });
        }

        internal void RaiseSetDpiStagesChanged(Device device, Guid profileId)
        {
            Action<Device, int, Guid, bool> handler = OnEventSetDpiStagesChanged;
            Task.Run(() => handler?.Invoke(device, dpiStagesIndex, profileId, true));
        }

        internal void RaiseSetMappingsChanged(Device device, Guid profileId, Mappings mappings)
        {
            Action<Device, int, Guid, Mappings, bool> handler = OnEventSetMappingsChanged;
            Task.Run(() => handler?.Invoke(device, mappingsIndex, profileId, mappings, true));
        }
    }

    /// <summary>
    /// Stand-in for the mouse itself: its profile button.
    /// </summary>
    public static class StandInMouse
    {
        /// <summary>
        /// The profile button: the device makes its next stored profile (after the last, the
        /// first) the active one, and the service reports the switch.
        /// </summary>
        public static void PressProfileButton(long handle)
        {
            Device objDevice;
            Guid profileId;
            lock (Store.sync)
            {
                DeviceRecord record = Store.For(handle);
                int index = record.Profiles.FindIndex(p => p.ProfileId == record.ActiveProfileId);
                profileId = record.Profiles[(index + 1) % record.Profiles.Count].ProfileId;
                record.ActiveProfileId = profileId;
                objDevice = record.Device;
            }
            DeviceEventsClient.getInstance().RaiseProfileChanged(objDevice, profileId);
        }
    }

    /// <summary>
    /// On-board memory of a device.
    /// </summary>
    public class OnBoardMemClient : IDisposable
    {
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Names keyboard keys.
    /// </summary>
    public class KeyboardKeysClient : IDisposable
    {
        /// <summary>
        /// MAPVK_VSC_TO_VK_EX: scan code to virtual key, telling left and right keys apart.
        /// </summary>
        private const uint scanCodeToVirtualKey = 3;

        /// <summary>
        /// The name of the key with this scan code (empty when there is none), in the keyboard
        /// layout of the calling thread; layout is not used.
        /// </summary>
        public string GetKeyName(ushort scanCode, bool isExtended, string layout)
        {
            // An extended key's scan code carries the 0xE0 prefix in its high byte.
            uint virtualKey = MapVirtualKey(isExtended ? 0xE000u | scanCode : scanCode, scanCodeToVirtualKey);
            return virtualKey == 0 ? string.Empty : KeyInterop.KeyFromVirtualKey((int)virtualKey).ToString();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// user32's MapVirtualKey: translates a key code by mapType (the key hook uses it too).
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern uint MapVirtualKey(uint code, uint mapType);
    }

    /// <summary>
    /// What the service keeps for one device.
    /// </summary>
    internal class DeviceRecord
    {
        internal Device Device;

        internal List<Profile> Profiles = new List<Profile>();

        internal Guid ActiveProfileId;

        /// <summary>
        /// Mappings by profile id.
        /// </summary>
        internal Dictionary<Guid, List<Mapping>> Mappings = new Dictionary<Guid, List<Mapping>>();

        internal List<Mapping> DefaultMappings = new List<Mapping>();

        /// <summary>
        /// Sensitivity settings by profile id.
        /// </summary>
        internal Dictionary<Guid, ProfileSettings> Settings = new Dictionary<Guid, ProfileSettings>();

        internal Profile ActiveProfile
        {
            get
            {
                return Profiles.FirstOrDefault(p => p.ProfileId == ActiveProfileId);
            }
        }

        /// <summary>
        /// The stored mappings of a profile (empty at first).
        /// </summary>
        internal List<Mapping> MappingsOf(Guid profileId)
        {
            return Mappings.GetOrAdd(profileId);
        }

        /// <summary>
        /// The sensitivity settings of a profile (the defaults at first).
        /// </summary>
        internal ProfileSettings SettingsOf(Guid profileId)
        {
            return Settings.GetOrAdd(profileId);
        }

        /// <summary>
        /// Gives a profile the device's default mappings.
        /// </summary>
        internal void Reset(Guid profileId)
        {
            List<Mapping> objMappings = MappingsOf(profileId);
            objMappings.Clear();
            objMappings.AddRange(DefaultMappings.Select(m => new Mapping(m)));
        }
    }

    /// <summary>
    /// Lookups in the dictionaries that make an entry on first use.
    /// </summary>
    internal static class DictionaryExtensions
    {
        /// <summary>
        /// The value stored under the key; a new one is stored there first when there is none.
        /// </summary>
        internal static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> values, TKey key) where TValue : new()
        {
            if (!values.TryGetValue(key, out TValue value))
            {
                value = new TValue();
                values[key] = value;
            }
            return value;
        }
    }

    /// <summary>
    /// Sensitivity settings of one profile; a new profile has the mouse's default ones.
    /// </summary>
    internal class ProfileSettings
    {
        internal List<int> DpiStages = new List<int> { 400, 800, 1600, 3200, 6400 };

        internal int PollingRate = 1000;
    }

    /// <summary>
    /// The service's in-memory state, keyed by device handle. Callers lock sync.
    /// </summary>
    internal static class Store
    {
        internal static readonly object sync = new object();

        private static readonly Dictionary<long, DeviceRecord> devices = new Dictionary<long, DeviceRecord>();

        /// <summary>
        /// The record of a device. A device not seen before gets one default profile, which is
        /// its active profile.
        /// </summary>
        internal static DeviceRecord For(long handle)
        {
            if (!devices.TryGetValue(handle, out DeviceRecord record))
            {
                record = new DeviceRecord { Device = new Device { Handle = handle } };
                Profile objProfile = new Profile { ProfileId = Guid.NewGuid(), Name = "Default", Device = record.Device };
                record.Profiles.Add(objProfile);
                record.ActiveProfileId = objProfile.ProfileId;
                foreach (bool isHyperShift in new[] { false, true })
                {
                    foreach (Mapping objDefault in DefaultInputs())
                    {
                        objDefault.IsHyperShift = isHyperShift;
                        record.DefaultMappings.Add(objDefault);
                        record.MappingsOf(objProfile.ProfileId).Add(new Mapping(objDefault));
                    }
                }
                devices[handle] = record;
            }
            return record;
        }

        /// <summary>
        /// One default mapping for each input of a mouse: the buttons click as they are labelled,
        /// the DPI button cycles the sensitivity stages and the clutch button holds a custom DPI.
        /// </summary>
        private static IEnumerable<Mapping> DefaultInputs()
        {
            yield return MouseDefault("LeftClick", string.Empty, MouseAssignment.LeftClick);
            yield return MouseDefault("RightClick", string.Empty, MouseAssignment.RightClick);
            yield return MouseDefault("Middle", string.Empty, MouseAssignment.MiddleClick);
            yield return MouseDefault("Right", string.Empty, MouseAssignment.ForwardClick);
            yield return MouseDefault("Left", string.Empty, MouseAssignment.BackClick);
            yield return MouseDefault("DPI_UP", string.Empty, MouseAssignment.ScrollUp);
            yield return MouseDefault("DPI_Down", string.Empty, MouseAssignment.ScrollDown);
            yield return MouseDefault(string.Empty, "Btn_4", MouseAssignment.ForwardClick);
            yield return MouseDefault(string.Empty, "Btn_5", MouseAssignment.BackClick);
            yield return new Mapping { DKMInput = "Btn_9", IsDefault = true, MappingGroup = MappingGroup.Sensitivity, SensitivityGroup = new SensitivityGroup { SensitivityAssignment = SensitivityAssignment.CycleUp } };
            yield return new Mapping { DKMInput = "Btn_10", IsDefault = true, MappingGroup = MappingGroup.Sensitivity, SensitivityGroup = new SensitivityGroup { SensitivityAssignment = SensitivityAssignment.Custom } };
        }

        private static Mapping MouseDefault(string mouseInput, string dkmInput, MouseAssignment assignment)
        {
            return new Mapping { MouseInput = mouseInput, DKMInput = dkmInput, IsDefault = true, MappingGroup = MappingGroup.Mouse, MouseGroup = new MouseGroup { MouseAssignment = assignment } };
        }

        /// <summary>
        /// The record of a device; the record takes the device's name and ids when given.
        /// </summary>
        internal static DeviceRecord For(Device device)
        {
            DeviceRecord record = For(device.Handle);
            if (device.Product_ID != 0 || !string.IsNullOrEmpty(device.Name))
            {
                record.Device.Name = device.Name;
                record.Device.Product_ID = device.Product_ID;
                record.Device.Edition_ID = device.Edition_ID;
            }
            return record;
        }
    }
}
