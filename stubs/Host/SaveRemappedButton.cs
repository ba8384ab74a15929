// Stand-in for the host's save-remapped-button dialog (Ixtelin.Synapse3.SaveRemappedButton).
namespace Ixtelin.Synapse3.SaveRemappedButton
{
    public class MainWindow : System.Windows.Window { }
}
