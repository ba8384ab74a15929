// Stand-in for the host's mouse view model (Ixtelin.Synapse3.Advanced.ViewModel).
namespace Ixtelin.Synapse3.Advanced.ViewModel
{
    public class MouseVM { }
}
