// Stand-in for the host library Ixtelin.Synapse3.Model (button, assignment and mouse models).
namespace Ixtelin.Synapse3.Model
{
    public interface IBaseModel { }
    public class ButtonGroup { }
    public class ButtonModel { }
    public class AssignmentFunctions { }
    public class TurboModeModel { }
    public class PluginModel { }
    public class PlaybackOption { }
    public class MouseModel { }
    public class MouseProfile { }
    public class MouseOnBoardMemory { }
    public class InterdeviceOptions { }
    public class DefaultModel { }
    public class SensitivityModel { }
    public class InterdeviceModel { }
    public class SwitchProfileModel { }
    public class SwitchLightingModel { }
    public class TextFunctionModel { }
    public class KeyboardFunctionModel { }
    public class MouseFunctionModel { }
    public class MacrosConfigrationModel { }
    public class LaunchProgramsModel { }
    public class MultimediaModel { }
    public class Windows8CharmsModel { }
    public class WindowsShortcutsModel { }
    public class DisableModel { }
    public class HypershiftModel { }
}
