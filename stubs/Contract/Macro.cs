// Stand-in for the background service's Contract.MacroLib library (macros), and for the host's
// macro client (Ixtelin.Synapse3.Common.MacroClient) that reads them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Contract.MacroLib
{
    /// <summary>
    /// A recorded macro.
    /// </summary>
    public class Macro
    {
        public Guid Guid { get; set; }

        public string Name { get; set; }

        public MacroType Type { get; set; }

        internal Macro Copy()
        {
            return (Macro)MemberwiseClone();
        }
    }

    /// <summary>
    /// 0: a plain macro. The three names are one kind: a macro that also plays as a sequence.
    /// </summary>
    public enum MacroType
    {
        Extended = 1,
        Smart = Extended,
        Dynamic = Extended
    }
}

namespace Ixtelin.Synapse3.Common
{
    using Contract.MacroLib;

    /// <summary>
    /// Reads the stored macros, shared by all devices.
    /// </summary>
    public class MacroClient : IDisposable
    {
        private static readonly Dictionary<Guid, Macro> macros = new Dictionary<Guid, Macro>();

        /// <summary>
        /// A copy of the macro with this Guid, or null.
        /// </summary>
        public Macro Get(Guid guid)
        {
            lock (macros)
            {
                return macros.TryGetValue(guid, out Macro objMacro) ? objMacro.Copy() : null;
            }
        }

        /// <summary>
        /// Stores a copy of the macro (the macro module records macros; here the host adds them).
        /// </summary>
        public void Add(Macro macro)
        {
            lock (macros)
            {
                macros[macro.Guid] = macro.Copy();
            }
        }

        /// <summary>
        /// Copies of all stored macros.
        /// </summary>
        public List<Macro> GetAllNameAndIdOnly()
        {
            lock (macros)
            {
                return macros.Values.Select(m => m.Copy()).ToList();
            }
        }

        public void Dispose()
        {
        }
    }
}
