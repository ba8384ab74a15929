// Stand-in for the interfaces of the host library Ixtelin.Synapse3.Common that a device plug-in's
// main control implements.
namespace Ixtelin.Synapse3.Common
{
    using System.Collections.Generic;
    using Contract.Common;
    using Contract.MappingsLib;

    /// <summary>
    /// What the host sets and reads to navigate inside a plug-in.
    /// </summary>
    public interface CommonNavigationalPropertiesInterface
    {
        string SelectedGrid { set; }

        bool IsMouseDown { get; set; }

        bool IsMouseUp { get; set; }

        /// <summary>
        /// Index of the sub-menu tab to show.
        /// </summary>
        int SelectedTab { set; }

        /// <summary>
        /// -1 for a new step, otherwise the host is moving back or forward.
        /// </summary>
        int IsBackForward { get; set; }

        bool IsFirstRun { get; set; }
    }

    /// <summary>
    /// What the macro studio asks of a device plug-in.
    /// </summary>
    public interface IMacro
    {
        void SetMappings(Mappings mappings);

        List<Profile> GetDeviceProfiles(long handle);
    }
}
