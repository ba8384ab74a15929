// Stand-in for the host's controls: plain controls with the members the plug-in calls, no look.
namespace Ixtelin.Synapse3.Mouse
{
    public class MouseTopViewControl : System.Windows.Controls.UserControl { }
}
namespace Ixtelin.Synapse3.ProfileControl
{
    public class ProfileDropDown : System.Windows.Controls.UserControl { }
}
namespace Ixtelin.Synapse3.SensitivityPollingControl
{
    public class PollingRateControl : System.Windows.Controls.UserControl { }
}
namespace Ixtelin.Synapse3.TurboMode
{
    public class TurboModeView : System.Windows.Controls.UserControl { }
}
namespace Ixtelin.Synapse3.DynamicTabMenuControl
{
    public class SubMenuTabControl : System.Windows.Controls.TabControl { }
    public class TabMenu : System.Windows.Controls.UserControl { }
    public class TabMenuVM { }
}
namespace Ixtelin.Synapse3.DynamicTabMenu
{
    public class RzTabItem : System.Windows.Controls.TabItem { }
}
namespace Ixtelin.Synapse3.CalibrationControl.Orca5
{
    public class Orca5CalibrationView : System.Windows.Controls.UserControl { }
}
namespace Ixtelin.Synapse3.CalibrationControlVM
{
    public class BaseCalibrationViewModel { }
}
namespace Ixtelin.Synapse3.CalibrationControlVM.Orca5
{
    public class Orca5CalibrationViewModel : Ixtelin.Synapse3.CalibrationControlVM.BaseCalibrationViewModel { }
}
