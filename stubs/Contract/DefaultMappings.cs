// Stand-in for the background service's Contract.DefaultMappingsLib library (a device's default mappings).
namespace Contract.DefaultMappingsLib
{
    public class DefaultMappings { }
    public class DefaultMappingClient { }
}
