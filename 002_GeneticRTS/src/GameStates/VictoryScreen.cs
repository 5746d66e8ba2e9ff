/*
 * Shows the win screen: a large glowing localized message above a localized button that leads back
 * to the main menu. Everything is built in code into a DockPanel that is added to the given panel,
 * and clicking the button raises the base class's ready-to-close event.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using Assets;
using System.Windows.Media.Effects;

namespace GeneticRTS.GameStates
{
    public class VictoryScreen : IGameState
    {
        private Button buttOK;

        public VictoryScreen(Canvas canvas, Panel panel) : base(canvas, panel) {
            DockPanel dp = new DockPanel();

            // init the OK button
            buttOK = new Button();
            buttOK.Content = ResourceLoader.LoadString("Game_BackToMainMenu");
            buttOK.Margin = new Thickness(20);
            buttOK.Click += new RoutedEventHandler(buttOK_Click);
            // The button is docked to the bottom and added first. The TextBlock, as the
            // DockPanel's last child, fills the remaining space by default.
            DockPanel.SetDock(buttOK, Dock.Bottom);
            dp.Children.Add(buttOK);

            // init the text
            TextBlock tb = new TextBlock();
            tb.Text = ResourceLoader.LoadString("Game_YouHaveWon");
            tb.Margin = new Thickness(30);
            tb.TextWrapping = TextWrapping.WrapWithOverflow;
            tb.TextAlignment = TextAlignment.Center;
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            // The comma list is a font fallback: Arial is used where Arial Black is missing.
            tb.FontFamily = new FontFamily("Arial black, Arial");
            tb.FontSize = 60;
            tb.FontWeight = FontWeights.DemiBold;
            OuterGlowBitmapEffect effect = new OuterGlowBitmapEffect();
            effect.GlowColor = Colors.DarkOrange;
            effect.GlowSize = 8;
            effect.Opacity = 0.8;
            tb.BitmapEffect = effect;
            dp.Children.Add(tb);

            // add the dock panel to the game window
            panel.Children.Add(dp);
        }

        private void buttOK_Click(object sender, RoutedEventArgs e)
        {
            OnReadyToClose(new EventArgs());
        }
    }
}
