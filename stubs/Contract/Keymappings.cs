// Stand-in for the background service's Contract.KeymappingsLib library (keymaps of other devices).
namespace Contract.KeymappingsLib
{
    public class Keymapping { }
    public class ButtonKeyAssignment { }
}
