// Stand-in for the host library Ixtelin.Synapse3.Common (shared helpers, settings, enums and interfaces).
namespace Ixtelin.Synapse3.Common
{
    public interface ICustomizeView { }
    public interface BtnAssignmentScreenInterface { }
}
