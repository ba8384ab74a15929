// Stand-in for the background service's Contract.LightingEffectsLib library (lighting effects, lightpacs).
using System;
using System.Collections.Generic;

namespace Contract.LightingEffectsLib
{
    /// <summary>
    /// A lightpac.
    /// </summary>
    public class LightingEffects
    {
        public Guid Guid { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Reads the lightpacs, shared by all devices.
    /// </summary>
    public class LightingEffectsClient : IDisposable
    {
        private static readonly List<LightingEffects> lightPacs = new List<LightingEffects>();

        private static LightingEffects activeLightPac;

        /// <summary>
        /// The stored lightpacs.
        /// </summary>
        public List<LightingEffects> LoadLightPacsSync()
        {
            lock (lightPacs)
            {
                return new List<LightingEffects>(lightPacs);
            }
        }

        /// <summary>
        /// The active lightpac, or null when none is.
        /// </summary>
        public LightingEffects GetActiveLightPacSync()
        {
            lock (lightPacs)
            {
                return activeLightPac;
            }
        }

        public void Dispose()
        {
        }
    }
}
