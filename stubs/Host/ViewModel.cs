// Stand-in for the host's mouse view model (Ixtelin.Synapse3.Advanced.ViewModel): the plug-in's
// DataContext. It forwards the profile list and selection to its MouseModel and relays their changes.
namespace Ixtelin.Synapse3.Advanced.ViewModel
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using Contract.MappingsLib;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.Model;

    public class MouseVM : NotifyBase
    {
        private object calibrationViewModel;
        private bool updateBindings;

        /// <summary>
        /// Takes the host's arguments (owner, on-board memory icon, container); the stand-in needs none of them.
        /// </summary>
        public MouseVM(CommonNavigationalPropertiesInterface owner, FrameworkElement memoryIcon, global::Unity.IUnityContainer container)
        {
            GetMouse = new MouseModel();
            GetMouse.PropertyChanged += GetMouse_PropertyChanged;
        }

        /// <summary>
        /// The mouse model this view model forwards to.
        /// </summary>
        public MouseModel GetMouse { get; }

        /// <summary>
        /// Same value as GetMouse.SelectedProfile.
        /// </summary>
        public MouseProfile SelectedProfile
        {
            get
            {
                return GetMouse.SelectedProfile;
            }

            set
            {
                GetMouse.SelectedProfile = value;
            }
        }

        /// <summary>
        /// Same collection as GetMouse.GetProfileList.
        /// </summary>
        public ObservableCollection<MouseProfile> GetProfileList
        {
            get
            {
                return GetMouse.GetProfileList;
            }

            set
            {
                GetMouse.GetProfileList = value;
            }
        }

        /// <summary>
        /// The calibration view model resolved by the plug-in. Each set raises PropertyChanged.
        /// </summary>
        public object CalibrationViewModel
        {
            get
            {
                return calibrationViewModel;
            }

            set
            {
                calibrationViewModel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set to true to ask the plug-in to rebuild the key status and assignment bindings. Each
        /// set raises PropertyChanged, also when the value is the same.
        /// </summary>
        public bool UpdateBindings
        {
            get
            {
                return updateBindings;
            }

            set
            {
                updateBindings = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True while the selected profile is one just added, so its switch skips the busy animation.
        /// </summary>
        public bool IsProfileAdded { get; set; }

        /// <summary>
        /// The slots hold profiles only, so there is no empty slot to label "drag here".
        /// </summary>
        public void AddDragHereText()
        {
        }

        /// <summary>
        /// Loads the selected profile's sensitivity stages and polling rate from the service, then
        /// the on-board memory slot info, on the UI thread (callers may be workers).
        /// </summary>
        public void LoadNewMouseSensitivityStage()
        {
            Application.Current?.Dispatcher.Invoke(new Action(() =>
            {
                if (SelectedProfile?.DeviceProfile != null)
                {
                    SelectedProfile.GetSensitivityPollingRate.Load(SelectedProfile.DeviceProfile);
                }
                UpdateOnBoardMemorySlotsInfo();
            }));
        }

        /// <summary>
        /// Rebuilds the on-board memory slots from the profile list: slot i+1 holds profile i.
        /// </summary>
        public void UpdateOnBoardMemorySlotsInfo()
        {
            GetMouse.MouseOnBoardMemoryList.Clear();
            int index = 1;
            foreach (MouseProfile objProfile in GetMouse.GetProfileList)
            {
                GetMouse.MouseOnBoardMemoryList.Add(new MouseOnBoardMemory { Index = index++, Profile = objProfile, IsEnabled = true });
            }
        }

        /// <summary>
        /// The stand-in device keeps no macros of its own, so there is nothing to refresh.
        /// </summary>
        public Task UpdateStoredMacrosList()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Loads the on-board memory slots.
        /// </summary>
        public Task InitializeOBM()
        {
            UpdateOnBoardMemorySlotsInfo();
            return Task.CompletedTask;
        }

        /// <summary>
        /// True when one of the active profile's mappings cycles the profiles up.
        /// </summary>
        public bool CanCycleUpOBMProfileForActiveProfile(Mappings mappings)
        {
            return mappings?.MappingList != null && mappings.MappingList.Any(m => m.MappingGroup == MappingGroup.ProfileNavigation && m.ProfileNavigationGroup?.ProfileNavigationAssignment == ProfileNavigationAssignment.CycleUp);
        }

        /// <summary>
        /// Stops following the mouse model.
        /// </summary>
        public void Unload()
        {
            GetMouse.PropertyChanged -= GetMouse_PropertyChanged;
        }

        private void GetMouse_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(MouseModel.SelectedProfile) || e.PropertyName == nameof(MouseModel.GetProfileList))
            {
                OnPropertyChanged(e.PropertyName);
            }
        }
    }
}
