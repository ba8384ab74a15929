// Stand-in for the host's controls: plain controls with the members the plug-in calls, no look.
namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// The customize view a plug-in hands to the host.
    /// </summary>
    public interface ICustomizeView
    {
    }
}
namespace Ixtelin.Synapse3.Mouse
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Ixtelin.Synapse3.Advanced.ViewModel;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.Model;

    /// <summary>
    /// The mouse top view (DataContext MouseVM): the first group's image and its buttons with their
    /// assignments; clicking a button picks it. It is disabled while mappings are written.
    /// </summary>
    public class MouseTopViewControl : UserControl, ICustomizeView
    {
        public MouseTopViewControl()
        {
            Image objImage = new Image();
            objImage.SetBinding(Image.SourceProperty, new Binding("SelectedProfile.GetSetButtonGroup[0].GroupImage"));
            FrameworkElementFactory objText = new FrameworkElementFactory(typeof(TextBlock));
            objText.SetBinding(TextBlock.TextProperty, new MultiBinding { StringFormat = "{0}: {1}", Bindings = { new Binding("ButtonKey"), new Binding("AssignmentValue") } });
            // A button marked IsDisabled (the key that holds the HyperShift layer, on that layer)
            // cannot be picked.
            DataTrigger objDisabled = new DataTrigger { Binding = new Binding("IsDisabled"), Value = true };
            objDisabled.Setters.Add(new Setter(IsEnabledProperty, false));
            Style objItemStyle = new Style(typeof(ListBoxItem));
            objItemStyle.Triggers.Add(objDisabled);
            ListBox objButtons = new ListBox { ItemTemplate = new DataTemplate { VisualTree = objText }, ItemContainerStyle = objItemStyle };
            objButtons.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("SelectedProfile.GetSetButtonGroup[0].ButtonList"));
            objButtons.PreviewMouseLeftButtonUp += (sender, e) => PickButton((e.OriginalSource as FrameworkElement)?.DataContext as ButtonModel);
            StackPanel objPanel = new StackPanel();
            objPanel.Children.Add(objImage);
            objPanel.Children.Add(objButtons);
            Content = objPanel;
        }

        /// <summary>
        /// Asked whether the open assignment has unsaved changes (true if it has).
        /// </summary>
        public event Func<bool> CheckDirtyChanges;

        /// <summary>
        /// The buttons follow their assignments by binding; this ends the disabled state.
        /// </summary>
        public void AssignmentBinding()
        {
            IsEnabled = true;
        }

        /// <summary>
        /// Brings the focused button to the front; the stand-in draws no buttons to reorder.
        /// </summary>
        public void UpdateZIndex(ButtonModel focusedButton = null)
        {
        }

        /// <summary>
        /// Disables the view until the next AssignmentBinding.
        /// </summary>
        public void SetDisabledState()
        {
            IsEnabled = false;
        }

        /// <summary>
        /// Names the picked button in ButtonActionName; "dummy" in between lets the same button be
        /// picked again.
        /// </summary>
        private void PickButton(ButtonModel button)
        {
            MouseModel objMouse = (DataContext as MouseVM)?.GetMouse;
            if (button != null && objMouse != null)
            {
                objMouse.ButtonActionName = "dummy";
                objMouse.ButtonActionName = button.ButtonKey;
            }
        }
    }
}
namespace Ixtelin.Synapse3.ProfileControl
{
    using System;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using Contract.Common;
    using Ixtelin.Synapse3.Advanced.ViewModel;
    using Ixtelin.Synapse3.Model;

    /// <summary>
    /// Profile picker: a list of the DataContext's (MouseVM) profiles. A pick is offered to
    /// InvokeProfileActions first (true cancels it), then becomes the selected profile. "New"
    /// adds a profile in the service and asks for ReloadProfiles; "Reset" resets the selected
    /// profile in the service and raises ResetProfile.
    /// </summary>
    public class ProfileDropDown : UserControl
    {
        private readonly ComboBox cmbProfiles = new ComboBox { DisplayMemberPath = "ProfileNameLocal" };

        public ProfileDropDown()
        {
            cmbProfiles.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("GetProfileList"));
            cmbProfiles.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedProfile") { Mode = BindingMode.OneWay });
            cmbProfiles.SelectionChanged += CmbProfiles_SelectionChanged;
            Button btnNew = new Button { Content = "New" };
            btnNew.Click += (sender, e) => AddProfile();
            Button btnReset = new Button { Content = "Reset" };
            btnReset.Click += (sender, e) => ResetSelectedProfile();
            StackPanel objPanel = new StackPanel { Orientation = Orientation.Horizontal };
            objPanel.Children.Add(cmbProfiles);
            objPanel.Children.Add(btnNew);
            objPanel.Children.Add(btnReset);
            Content = objPanel;
        }

        public event Action ReloadProfiles;
        public event Action<bool> ResetProfile;
        public event Func<bool> InvokeProfileActions;

        /// <summary>
        /// Selects the profile with this name.
        /// </summary>
        public void SetProfile(string profileName)
        {
            MouseVM objMouseVM = DataContext as MouseVM;
            MouseProfile objProfile = objMouseVM?.GetProfileList?.FirstOrDefault(p => p.ProfileNameLocal == profileName);
            if (objProfile != null)
            {
                objMouseVM.SelectedProfile = objProfile;
            }
        }

        /// <summary>
        /// True while the profile list has the focus or is open.
        /// </summary>
        public bool IsProfileWindowFocused()
        {
            return cmbProfiles.IsKeyboardFocusWithin || cmbProfiles.IsDropDownOpen;
        }

        /// <summary>
        /// The stand-in has no name editor, so it is never in focus.
        /// </summary>
        public bool IsEditProfileInFocus()
        {
            return false;
        }

        /// <summary>
        /// Ends a name edit; the stand-in has no name editor.
        /// </summary>
        public void LostProfileEditFocus()
        {
        }

        /// <summary>
        /// Adds "Profile n" to the device, reloads the list and selects the new profile.
        /// </summary>
        private void AddProfile()
        {
            MouseVM objMouseVM = DataContext as MouseVM;
            Profile objCurrent = objMouseVM?.SelectedProfile?.DeviceProfile;
            if (objCurrent == null || InvokeProfileActions?.Invoke() == true)
            {
                return;
            }
            int number = objMouseVM.GetProfileList.Count + 1;
            while (objMouseVM.GetProfileList.Any(p => p.ProfileNameLocal == "Profile " + number))
            {
                number++;
            }
            Profile objProfile = new Profile { ProfileId = Guid.NewGuid(), Name = "Profile " + number, Device = objCurrent.Device };
            if (!new ProfileControllerClient().Add(objProfile))
            {
                return;
            }
            ReloadProfiles?.Invoke();
            MouseProfile objAdded = objMouseVM.GetProfileList.FirstOrDefault(p => p.DeviceProfile == objProfile);
            if (objAdded != null)
            {
                objMouseVM.IsProfileAdded = true;
                objMouseVM.SelectedProfile = objAdded;
            }
        }

        /// <summary>
        /// Resets the selected profile in the service, then asks the owner to reload it.
        /// </summary>
        private void ResetSelectedProfile()
        {
            MouseVM objMouseVM = DataContext as MouseVM;
            Profile objProfile = objMouseVM?.SelectedProfile?.DeviceProfile;
            if (objProfile == null || InvokeProfileActions?.Invoke() == true)
            {
                return;
            }
            if (new ProfileControllerClient().Reset(objProfile))
            {
                ResetProfile?.Invoke(true);
            }
        }

        private void CmbProfiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MouseVM objMouseVM = DataContext as MouseVM;
            if (objMouseVM == null || cmbProfiles.SelectedItem == null || cmbProfiles.SelectedItem == objMouseVM.SelectedProfile)
            {
                return;
            }
            if (InvokeProfileActions?.Invoke() == true)
            {
                cmbProfiles.SetCurrentValue(Selector.SelectedItemProperty, objMouseVM.SelectedProfile);
                return;
            }
            objMouseVM.SelectedProfile = (MouseProfile)cmbProfiles.SelectedItem;
        }
    }
}
namespace Ixtelin.Synapse3.SensitivityPollingControl
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;

    /// <summary>
    /// Polling rate picker; its DataContext is the mouse's polling-rate model (PollingRate).
    /// </summary>
    public class PollingRateControl : UserControl
    {
        private readonly ComboBox cmbPollingRate = new ComboBox();

        public PollingRateControl()
        {
            cmbPollingRate.SetBinding(Selector.SelectedItemProperty, new Binding("PollingRate") { Mode = BindingMode.TwoWay });
            Content = cmbPollingRate;
        }

        /// <summary>
        /// Loads the rates (Hz) the mouse offers and shows the model's rate among them, on the
        /// control's thread (callers may be workers).
        /// </summary>
        public void LoadPollingRateList()
        {
            Dispatcher.Invoke(new Action(() =>
            {
                cmbPollingRate.ItemsSource = new[] { 125, 500, 1000 };
                cmbPollingRate.GetBindingExpression(Selector.SelectedItemProperty)?.UpdateTarget();
            }));
        }
    }
}
namespace Ixtelin.Synapse3.NewMouseSensitivityControl
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.Model;

    /// <summary>
    /// The sensitivity stages of a ProfilePollingRate DataContext, one DPI box each; "Save stages"
    /// announces the write (UtilityFunctions.runAnimationForDpiStages) and writes them.
    /// </summary>
    public class SensitivityStagesControl : UserControl
    {
        public SensitivityStagesControl()
        {
            FrameworkElementFactory objBox = new FrameworkElementFactory(typeof(TextBox));
            objBox.SetBinding(TextBox.TextProperty, new Binding("XValue"));
            ItemsControl objStages = new ItemsControl { ItemTemplate = new DataTemplate { VisualTree = objBox } };
            objStages.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Stages"));
            Button btnSave = new Button { Content = "Save stages" };
            btnSave.Click += (sender, e) =>
            {
                UtilityFunctions.RaiseRunAnimationForDpiStages(this);
                (DataContext as ProfilePollingRate)?.SaveStages();
            };
            StackPanel objPanel = new StackPanel();
            objPanel.Children.Add(new TextBlock { Text = "Sensitivity stages (DPI)" });
            objPanel.Children.Add(objStages);
            objPanel.Children.Add(btnSave);
            Content = objPanel;
        }
    }
}
namespace Ixtelin.Synapse3.TurboMode
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;

    /// <summary>
    /// Turbo settings of a TurboModeModel DataContext (IsEnabled, TurboSpeed), with the named
    /// children chkEnableTurbo, txtTurboSpeed and singleTickSlider.
    /// </summary>
    public class TurboModeView : UserControl
    {
        private readonly TextBox txtTurboSpeed = new TextBox();

        public TurboModeView()
        {
            CheckBox chkEnableTurbo = new CheckBox();
            Slider singleTickSlider = new Slider { Maximum = 100, TickFrequency = 1, IsSnapToTickEnabled = true };
            chkEnableTurbo.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsEnabled"));
            txtTurboSpeed.SetBinding(TextBox.TextProperty, new Binding("TurboSpeed") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            singleTickSlider.SetBinding(RangeBase.ValueProperty, new Binding("TurboSpeed"));

            StackPanel objPanel = new StackPanel();
            objPanel.Children.Add(chkEnableTurbo);
            objPanel.Children.Add(txtTurboSpeed);
            objPanel.Children.Add(singleTickSlider);
            Content = objPanel;

            NameScope.SetNameScope(this, new NameScope());
            RegisterName("chkEnableTurbo", chkEnableTurbo);
            RegisterName("txtTurboSpeed", txtTurboSpeed);
            RegisterName("singleTickSlider", singleTickSlider);
        }

        /// <summary>
        /// True while the speed box has the keyboard focus.
        /// </summary>
        public bool IsTextBoxFocused()
        {
            return txtTurboSpeed.IsKeyboardFocused;
        }
    }
}
namespace Ixtelin.Synapse3.DynamicTabMenuControl
{
    using System.Windows.Controls;
    using Ixtelin.Synapse3.Model;

    /// <summary>
    /// The plug-in's sub-menu tabs.
    /// </summary>
    public class SubMenuTabControl : TabControl
    {
        /// <summary>
        /// 1 back, 2 forward, -1 neither: how the host reached the tab being selected.
        /// </summary>
        public int IsBackForward { get; set; } = -1;

        /// <summary>
        /// Selects the tab picked in the host's sub-menu drop-down.
        /// </summary>
        public void IsSelectedTabFromDropDown(int index)
        {
            SelectedIndex = index;
        }
    }

    /// <summary>
    /// The host's module menu; its DataContext is a TabMenuVM.
    /// </summary>
    public class TabMenu : UserControl
    {
    }

    /// <summary>
    /// The host's module menu model: setting CurentPlugin switches the host to that module.
    /// </summary>
    public class TabMenuVM : NotifyBase
    {
        private PluginModel curentPlugin;

        /// <summary>
        /// Each set raises PropertyChanged, also when the module is the same.
        /// </summary>
        public PluginModel CurentPlugin
        {
            get
            {
                return curentPlugin;
            }

            set
            {
                curentPlugin = value;
                OnPropertyChanged();
            }
        }
    }
}
namespace Ixtelin.Synapse3.DynamicTabMenu
{
    public class RzTabItem : System.Windows.Controls.TabItem
    {
    }
}
namespace Ixtelin.Synapse3.CalibrationControl.Orca5
{
    /// <summary>
    /// Calibration view; its DataContext is the calibration view model.
    /// </summary>
    public class Orca5CalibrationView : System.Windows.Controls.UserControl
    {
    }
}
namespace Ixtelin.Synapse3.CalibrationControlVM
{
    public class BaseCalibrationViewModel
    {
        /// <summary>
        /// Called once the view shows the view model.
        /// </summary>
        public virtual void OnLoad()
        {
        }
    }
}
namespace Ixtelin.Synapse3.CalibrationControlVM.Orca5
{
    using Contract.Common;

    /// <summary>
    /// Calibration view model of one device.
    /// </summary>
    public class Orca5CalibrationViewModel : BaseCalibrationViewModel
    {
        /// <summary>
        /// Takes the current device, which the plug-in passes by the parameter name "deviceInfo";
        /// the stand-in needs nothing of it.
        /// </summary>
        public Orca5CalibrationViewModel(DeviceInfo deviceInfo)
        {
        }
    }
}
