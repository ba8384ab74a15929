// Stand-in for the background service's Contract.MappingsLib library (button mappings and their client).
namespace Contract.MappingsLib
{
    public class Mappings { }
    public class Mapping { }
    public class MappingClient { }
    public class KeyGroup { }
    public class KeyAssignment { }
    public class KeymapGroup { }
    public class MouseGroup { }
    public class MacroGroup { }
    public class LaunchGroup { }
    public class MultimediaGroup { }
    public class SensitivityGroup { }
    public class ProfileNavigationGroup { }
    public class WindowsShortcutGroup { }
    public class Windows8CharmsGroup { }
    public enum ExtendedKey { None, Extended }
    [System.Flags]
    public enum Modifier { None = 0, Extended = 1 }
    public enum MappingGroup { }
    public enum MouseAssignment { }
    public enum MultimediaAssignment { }
    public enum WindowsShortcutAssignment { }
    public enum Windows8CharmsAssignment { }
    public enum InterDeviceType { }
    public enum MacroPlaybackOption { }
    public enum InputType { }
    public enum SensitivityAssignment { }
    public enum ProfileNavigationAssignment { }
    public enum KeymapAssignmentType { }
}
