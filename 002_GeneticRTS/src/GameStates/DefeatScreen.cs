/*
 * Builds the game-over view: a DockPanel added to the given panel, holding a large glowing
 * localized headline above a button. Pressing the button signals completion through
 * OnReadyToClose; the screen changes nothing else itself.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Media;

namespace GeneticRTS.GameStates
{
	// Displays the game over screen.
	public class DefeatScreen : IGameState
	{
		private Button buttOK;
		
		public DefeatScreen(Canvas canvas, Panel panel) : base(canvas, panel)
		{
			DockPanel dock = new DockPanel();

				// The button is added and docked to the bottom before the text. A DockPanel
				// stretches its last child over the remaining space, so adding the text last lets
				// it fill and center in everything above the button.
				buttOK = new Button();
				buttOK.Content = Assets.ResourceLoader.LoadString("Game_BackToMainMenu");
				buttOK.Margin = new Thickness(20);
				buttOK.Click += new RoutedEventHandler(buttOK_Click);
				DockPanel.SetDock(buttOK, Dock.Bottom);
				dock.Children.Add(buttOK);
				
				TextBlock text = new TextBlock();
				text.Text = Assets.ResourceLoader.LoadString("Game_GameOver");
				text.Margin = new Thickness(30);
				text.TextWrapping = TextWrapping.WrapWithOverflow;
                text.TextAlignment = TextAlignment.Center;
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.FontFamily = new FontFamily("Arial black, Arial");
                text.FontSize = 60.0;
                text.FontWeight = FontWeights.DemiBold;
				// A dark orange glow of size 8 at 80% opacity sets the headline apart from
				// whatever is drawn behind the panel.
				OuterGlowBitmapEffect glow = new OuterGlowBitmapEffect();
				glow.GlowColor = Colors.DarkOrange;
				glow.GlowSize = 8.0;
				glow.Opacity = 0.8;
				text.BitmapEffect = glow;
				dock.Children.Add(text);
			
			// Finally, attach it to the panel.
			panel.Children.Add(dock);
		}
		
		/// <summary>
		/// Only raises the completion notification. Any handler subscribed to it decides what comes
		/// next.
		/// </summary>
		private void buttOK_Click(Object sender, RoutedEventArgs e)
		{
			OnReadyToClose(new EventArgs());
		}
	}
}
