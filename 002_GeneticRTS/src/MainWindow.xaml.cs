/*
 * Hosts one page at a time and switches pages when they send commands. UpdatePage subscribes the
 * window to the new page and shows it. PageCommand unsubscribes from the current page first, then
 * closes the window on Quit or maps an OK command string to a new page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GeneticRTS.Pages;

namespace GeneticRTS
{
    public partial class MainWindow : Window
    {
        private IPage hCurrentPage;
        private PageCommandHandler hPageCommandHandler;

        public MainWindow()
        {
            InitializeComponent();
            // One delegate instance is kept so that the same one is added in UpdatePage and
            // removed in PageCommand.
            hPageCommandHandler = PageCommand;
            UpdatePage(new MainMenu());
        }

        private void UpdatePage(IPage p)
        {
            p.PageCommand += hPageCommandHandler;
            p.Focusable = true;
            hCurrentPage = p;
            Content = p;
        }


        private void PageCommand(object sender, PageCommandEventArgs e)
        {
            // Unsubscribing first means a replaced page can no longer reach this window. An OK
            // command not listed below leaves no current page and keeps the content unchanged.
            hCurrentPage.PageCommand -= hPageCommandHandler;
            hCurrentPage = null;
            switch (e.Type)
            {
                case PageCommandType.Quit:
                    Close();
                    break;

                case PageCommandType.OK:
                    // this is used to go back also
                    switch (e.Command)
                    {
                        // go to the main menu
                        case "mainmenu":
                            UpdatePage(new MainMenu());
                            break;
                        // go to game
                        case "start":
                            UpdatePage(new GameDisplay());
                            break;
                        // go to the options sceen
                        case "options":
                            UpdatePage(new Options());
                            break;
                        // go to the credits
                        case "credits":
                            UpdatePage(new Credits());
                            break;
                    }
                    break;
            }
        }
    }
}
