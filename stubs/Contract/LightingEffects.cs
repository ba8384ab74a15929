// Stand-in for the background service's Contract.LightingEffectsLib library (lighting effects, lightpacs).
using System;
using System.Collections.Generic;

namespace Contract.LightingEffectsLib
{
    /// <summary>
    /// A lightpac. Two lightpacs are equal when their Guid is.
    /// </summary>
    public class LightingEffects
    {
        public Guid Guid { get; set; }

        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            return obj is LightingEffects other && other.Guid == Guid;
        }

        public override int GetHashCode()
        {
            return Guid.GetHashCode();
        }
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
        /// Stores the lightpac (the lighting module makes lightpacs; here the host adds them). The
        /// first one stored becomes the active one.
        /// </summary>
        public void Add(LightingEffects lightPac)
        {
            lock (lightPacs)
            {
                lightPacs.Add(lightPac);
                activeLightPac = activeLightPac ?? lightPac;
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
