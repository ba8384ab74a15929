// Stand-in for Gma.System.MouseKeyHook (the global key hook), raised from the application's own WPF key input.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Contract.Common;
using Keys = System.Windows.Forms.Keys;

namespace Gma.System.MouseKeyHook
{
    /// <summary>
    /// Key events of a hook; Dispose unhooks.
    /// </summary>
    public interface IKeyboardMouseEvents : IDisposable
    {
        event EventHandler<KeyEventArgsExt> KeyDownExt;
        event EventHandler<KeyEventArgsExt> KeyUpExt;
    }

    /// <summary>
    /// A key event with the key's scan code and whether it is an extended key.
    /// </summary>
    public class KeyEventArgsExt : global::System.Windows.Forms.KeyEventArgs
    {
        public KeyEventArgsExt(Keys keyData, int scanCode, bool isExtended) : base(keyData)
        {
            ScanCode = scanCode;
            IsExtended = isExtended;
        }

        public int ScanCode { get; }
        public bool IsExtended { get; }
    }

    public static class Hook
    {
        /// <summary>
        /// A new hook on the key input of the application's windows.
        /// </summary>
        public static IKeyboardMouseEvents GlobalEvents()
        {
            return new WindowKeyEvents();
        }
    }

    /// <summary>
    /// Raises KeyDownExt / KeyUpExt for every key that reaches a Window, until disposed; a
    /// handler setting Handled marks the WPF key event handled.
    /// </summary>
    internal sealed class WindowKeyEvents : IKeyboardMouseEvents
    {
        /// <summary>
        /// MAPVK_VK_TO_VSC_EX: virtual key to scan code, with the 0xE0 prefix of an extended key in
        /// the high byte.
        /// </summary>
        private const uint virtualKeyToScanCode = 4;

        private static readonly List<WindowKeyEvents> hooks = new List<WindowKeyEvents>();

        static WindowKeyEvents()
        {
            EventManager.RegisterClassHandler(typeof(Window), Keyboard.PreviewKeyDownEvent, new KeyEventHandler((sender, e) => Raise(e, true)), true);
            EventManager.RegisterClassHandler(typeof(Window), Keyboard.PreviewKeyUpEvent, new KeyEventHandler((sender, e) => Raise(e, false)), true);
        }

        public WindowKeyEvents()
        {
            hooks.Add(this);
        }

        public event EventHandler<KeyEventArgsExt> KeyDownExt;
        public event EventHandler<KeyEventArgsExt> KeyUpExt;

        public void Dispose()
        {
            hooks.Remove(this);
        }

        private static void Raise(KeyEventArgs e, bool isKeyDown)
        {
            int virtualKey = KeyInterop.VirtualKeyFromKey(e.Key == Key.System ? e.SystemKey : e.Key);
            uint scanCode = KeyboardKeysClient.MapVirtualKey((uint)virtualKey, virtualKeyToScanCode);
            ModifierKeys modifiers = Keyboard.Modifiers;
            Keys keyData = (Keys)virtualKey
                | ((modifiers & ModifierKeys.Shift) != 0 ? Keys.Shift : Keys.None)
                | ((modifiers & ModifierKeys.Control) != 0 ? Keys.Control : Keys.None)
                | ((modifiers & ModifierKeys.Alt) != 0 ? Keys.Alt : Keys.None);
            foreach (WindowKeyEvents objHook in hooks.ToArray())
            {
                KeyEventArgsExt args = new KeyEventArgsExt(keyData, (int)(scanCode & 0xFF), (scanCode & 0xFF00) == 0xE000);
                (isKeyDown ? objHook.KeyDownExt : objHook.KeyUpExt)?.Invoke(objHook, args);
                e.Handled |= args.Handled;
            }
        }
    }
}
