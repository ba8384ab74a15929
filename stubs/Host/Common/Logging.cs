// Stand-in for the host's logger (Ixtelin.Synapse3.Logging) and key converter
// (Synapse3.Macros.Common.Utilities).
namespace Ixtelin.Synapse3.Logging
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Writes to System.Diagnostics.Trace.
    /// </summary>
    public static class RzLogger
    {
        public static void WriteLine(string message)
        {
            Trace.WriteLine(message, "Info");
        }

        public static void WriteLogs(string message)
        {
            Trace.WriteLine(message, "Error");
        }

        public static void UIPerformanceTimeLog(string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + message, "Performance");
        }
    }
}
namespace Synapse3.Macros.Common.Utilities
{
    using System.Windows.Forms;

    /// <summary>
    /// Modifier flags of a key mapping: Extended = 1, LeftCtrl = 2, LeftShift = 4, LeftAlt = 8,
    /// RightCtrl = 16, RightShift = 32, RightAlt = 64, LeftWin = 128, RightWin = 256.
    /// </summary>
    public static class RzKeyConverter
    {
        private const int leftSide = 2 | 4 | 8 | 128;
        private const int rightSide = 16 | 32 | 64 | 256;

        /// <summary>
        /// The modifier flag of a modifier key (a Keys value); 0 for any other key.
        /// </summary>
        public static int GetRzModifierForMappings(int keyCode)
        {
            switch ((Keys)keyCode)
            {
                case Keys.ControlKey:
                case Keys.LControlKey: return 2;
                case Keys.ShiftKey:
                case Keys.LShiftKey: return 4;
                case Keys.Menu:
                case Keys.LMenu: return 8;
                case Keys.RControlKey: return 16;
                case Keys.RShiftKey: return 32;
                case Keys.RMenu: return 64;
                case Keys.LWin: return 128;
                case Keys.RWin: return 256;
                default: return 0;
            }
        }

        /// <summary>
        /// The side a modifier is on, put before the key name ("Left ", "Right " or empty).
        /// </summary>
        public static string GetRzModifierName(int modifier)
        {
            if ((modifier & leftSide) != 0)
            {
                return "Left ";
            }

            return (modifier & rightSide) != 0 ? "Right " : string.Empty;
        }
    }
}
