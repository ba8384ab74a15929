using System.Windows;

namespace Ixtelin.Mouse.UI.Example
{
    /// <summary>
    /// The host's main window: the elements the plug-in looks up by name, and the place its
    /// content is shown.
    /// </summary>
    public partial class HostWindow : Window
    {
        public HostWindow()
        {
            InitializeComponent();
        }
    }
}
