// Stand-in for the background service's Contract.MacroLib library (macros).
namespace Contract.MacroLib
{
    public class Macro { }
    public enum MacroType { }
}
namespace Ixtelin.Synapse3.Common
{
    public class MacroClient { }
}
