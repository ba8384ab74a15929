// Stand-in for the background service's Contract.Common library (device, profile and service clients).
namespace Contract.Common
{
    public class Device { }
    public class DeviceInfo { }
    public class ConnectedDevice { }
    public class Profile { }
    public class ProfileControllerClient { }
    public class DeviceEventsClient { }
    public class OnBoardMemClient { }
    public class KeyboardKeysClient { }
}
