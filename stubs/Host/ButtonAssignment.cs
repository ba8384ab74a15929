// Stand-in for the host's button-assignment editors and helpers (Ixtelin.Synapse3.ButtonAssignment).
namespace Ixtelin.Synapse3.ButtonAssignment
{
    using System.Windows.Controls;

    public class KeyHelper { }
    public class KeyboardFunctionCommon { }
    public static class ButtonAssignmentFactory { }
    public class DefaultButtonAssignment : UserControl { }
    public class KeyboardFunction : UserControl { }
    public class MouseFunction : UserControl { }
    public class SensitivityType : UserControl { }
    public class InterDevice : UserControl { }
    public class SwitchProfile : UserControl { }
    public class SwitchLighting : UserControl { }
    public class TextFunction : UserControl { }
    public class LaunchProgram : UserControl { }
    public class MultiMedia : UserControl { }
    public class Windows8Charms : UserControl { }
    public class WindowsShortCuts : UserControl { }
    public class DisableControl : UserControl { }
    public class HypershiftControl : UserControl { }
    public class AssignMacro : UserControl { }
}
namespace Ixtelin.Synapse3.ButtonAssignmentFunctionHelper
{
    public static class ButtonAssignmentFunctionHelper { }
}
namespace Ixtelin.Synapse3.SwitchProfile
{
    public static class SwitchProfileHelper { }
}
namespace Ixtelin.Synapse3.InterdeviceControl
{
    public static class InterdeviceHelper { }
}
