/*
 * Shows the end-of-wave message while the population evolves on a background thread. The button
 * starts disabled. When Evolve returns, the thread posts to the canvas's dispatcher to enable the
 * button with the next-wave text, and clicking it then raises the base class's ready-to-close
 * event.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using EvolutionEngine;
using System.Threading;
using Assets;

namespace GeneticRTS.GameStates
{
    public class WaveEndScreen : IGameState
    {
        private Button buttOK;
        private Thread hThread;
        private Population hPopulation;
        private IFitnessEvaluator hEvaluator;

        public WaveEndScreen(Canvas canvas, Panel panel, Population p, IFitnessEvaluator eval, int waveNumber) : base(canvas, panel) {
            DockPanel dp = new DockPanel();

            // init the OK button
            buttOK = new Button();
            buttOK.Content = ResourceLoader.LoadString("Game_Evolving");
            // Kept disabled until ThreadRoutine has finished Evolve, so the screen cannot be
            // closed while evolution is still running.
            buttOK.IsEnabled = false;
            buttOK.Margin = new Thickness(20);
            buttOK.Click += new RoutedEventHandler(buttOK_Click);
            DockPanel.SetDock(buttOK, Dock.Bottom);
            dp.Children.Add(buttOK);

            // init the text
            TextBlock tb = new TextBlock();
            // The wave number is placed between two localized text parts.
            tb.Text = ResourceLoader.LoadString("Game_WaveEndMsg1") + waveNumber + ResourceLoader.LoadString("Game_WaveEndMsg2");
            tb.Margin = new Thickness(30);
            tb.TextWrapping = TextWrapping.WrapWithOverflow;
            tb.TextAlignment = TextAlignment.Center;
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.FontFamily = new FontFamily("Arial black, Arial");
            tb.FontSize = 24;
            tb.FontWeight = FontWeights.DemiBold;
            dp.Children.Add(tb);

            // add the dock panel to the game window
            panel.Children.Add(dp);

            // Both must be set before the thread starts, because ThreadRoutine reads them.
            hPopulation = p;
            hEvaluator = eval;

            // start the thread
            hThread = new Thread(ThreadRoutine);
            hThread.Start();
        }

        private void ThreadRoutine()
        {
            hPopulation.Evolve(hEvaluator);
            // WPF controls may only be changed on their own dispatcher thread, so the button
            // update is queued there instead of being run here.
            hCanvas.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate() {
                buttOK.IsEnabled = true;
                buttOK.Content = ResourceLoader.LoadString("Game_NextWave");
            }));
        }

        private void buttOK_Click(object sender, RoutedEventArgs e)
        {
            OnReadyToClose(new EventArgs());
        }
    }
}
