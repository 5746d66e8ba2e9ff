/*
 * Builds the main menu: the logo is inserted above the buttons, and the button texts come from
 * localized strings. Each click handler raises a page command whose string, "start", "options" or
 * "credits", MainWindow maps to a page. Quit uses the Quit type with an empty string.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Assets;

namespace GeneticRTS.Pages
{
    public partial class MainMenu : IPage
    {
        public MainMenu()
        {
            InitializeComponent();

            // adding the game title
            Image title = new Image();
            title.Source = ResourceLoader.LoadImage("logo.png")[0];
            title.HorizontalAlignment = HorizontalAlignment.Stretch;
            title.VerticalAlignment = VerticalAlignment.Stretch;
            // Uniform scales the logo to the space it gets while keeping its aspect ratio.
            title.Stretch = Stretch.Uniform;
            Grid.SetRow(title, 0);
            // Inserted at index 0 so the logo comes before the buttons already in MenuPanel.
            MenuPanel.Children.Insert(0, title);

            // localize
            ButtStart.Content = ResourceLoader.LoadString("Menu_StartGame");
            ButtOptions.Content = ResourceLoader.LoadString("Menu_Options");
            ButtCredits.Content = ResourceLoader.LoadString("Menu_Credits");
            ButtQuit.Content = ResourceLoader.LoadString("Menu_Quit");
        }

        public void StartClicked(object sender, RoutedEventArgs e)
        {
            OnPageCommand(new PageCommandEventArgs(PageCommandType.OK, "start"));
        }

        public void OptionsClicked(object sender, RoutedEventArgs e)
        {
            OnPageCommand(new PageCommandEventArgs(PageCommandType.OK, "options"));
        }

        public void CreditsClicked(object sender, RoutedEventArgs e)
        {
            OnPageCommand(new PageCommandEventArgs(PageCommandType.OK, "credits"));
        }

        public void QuitClicked(object sender, RoutedEventArgs e)
        {
            OnPageCommand(new PageCommandEventArgs(PageCommandType.Quit, ""));
        }
    }
}
