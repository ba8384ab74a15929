// Stand-in for the background service's Contract.DefaultMappingsLib library (a device's default mappings).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Contract.DefaultMappingsLib
{
    using Contract.Common;
    using Contract.MappingsLib;

    /// <summary>
    /// The factory mappings of a device.
    /// </summary>
    public class DefaultMappings
    {
        public List<Mapping> MappingList { get; set; } = new List<Mapping>();
    }

    /// <summary>
    /// Reads a device's default mappings.
    /// </summary>
    public class DefaultMappingClient : IDisposable
    {
        /// <summary>
        /// Copies of the device's stored default mappings.
        /// </summary>
        public Task<DefaultMappings> GetByDeviceHandle(long handle)
        {
            lock (Store.sync)
            {
                return Task.FromResult(new DefaultMappings { MappingList = Store.For(handle).DefaultMappings.Select(m => new Mapping(m)).ToList() });
            }
        }

        public void Dispose()
        {
        }
    }
}
