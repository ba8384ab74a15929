// Stand-in for Gma.System.MouseKeyHook (the global key hook), raised from the application's own WPF key input.
namespace Gma.System.MouseKeyHook
{
    public interface IKeyboardMouseEvents { }
    public class KeyEventArgsExt { }
    public static class Hook { }
}
