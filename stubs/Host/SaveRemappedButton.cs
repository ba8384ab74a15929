// Stand-in for the host's save-remapped-button dialog (Ixtelin.Synapse3.SaveRemappedButton).
namespace Ixtelin.Synapse3.SaveRemappedButton
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Asks what to do with an unsaved assignment. Each button sets result ("Cancel", "DontSave"
    /// or "Save") and closes the dialog with DialogResult true.
    /// </summary>
    public class MainWindow : Window
    {
        public MainWindow()
        {
            StackPanel objButtons = new StackPanel { Orientation = Orientation.Horizontal };
            objButtons.Children.Add(CreateButton("SaveRemappedCancel", "Cancel"));
            objButtons.Children.Add(CreateButton("SaveRemappedDontSave", "DontSave"));
            objButtons.Children.Add(CreateButton("SaveRemappedSave", "Save"));
            StackPanel objPanel = new StackPanel();
            objPanel.Children.Add(new TextBlock { Text = Application.Current.TryFindResource("SaveRemappedMessage")?.ToString() });
            objPanel.Children.Add(objButtons);
            Content = objPanel;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        /// <summary>
        /// The choice: "Cancel", "DontSave" or "Save"; null when the dialog was closed otherwise.
        /// </summary>
        public string result { get; private set; }

        private Button CreateButton(string textKey, string choice)
        {
            Button objButton = new Button { Content = Application.Current.TryFindResource(textKey) };
            objButton.Click += (sender, e) =>
            {
                result = choice;
                DialogResult = true;
            };
            return objButton;
        }
    }
}
