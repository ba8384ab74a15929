// Stand-in for the host library Ixtelin.Synapse3.Common (shared helpers, settings, enums and interfaces).
namespace Ixtelin.Synapse3.Common
{
    public interface CommonNavigationalPropertiesInterface { }
    public interface IMacro { }
    public static class UtilityFunctions { }
    public class ApplicationSetting { }
    public static class Constants { }
    public static class ObjectExtensions { }
    public static class DeviceHelper { }
    public enum CallBackType { }
    public class UserNavigationHistory { }
    public class UserNavigationModel { }
    public enum SynapseUiTheme { Dark, Light }
    public enum InterDevice_ProfileNavigationAssignment { }
    public enum AssignmentType { }
    public enum MouseAssignmentType { }
    public enum HardwareKeyType { }
    public enum ButtonKeyType { }
    public enum SensitivityAssignmentType { }
    public enum MultimediaAssignmentType { }
    public enum WindowsShortcutAssignmentType { }
    public enum Windows8CharmsAssignmentType { }
    public enum HyperShiftAssignmentType { }
    public enum DisableAssignmentType { }
    public enum PlayBackOptionsEnum { }
    public enum OBMErrorIndex { }
    public enum CanSwitchProfilesMessage { }
}
namespace Ixtelin.Synapse3.Logging
{
    public static class RzLogger { }
}
namespace Synapse3.Macros.Common.Utilities
{
    public static class RzKeyConverter { }
}
namespace PluginEngine.Enums
{
    public enum PluginType { }
}
