using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using EvolutionEngine;
using GeneticRTS.GameStates;
using GeneticRTS.Elements;
using System.Windows.Media.Animation;
using Assets;

namespace GeneticRTS.Pages
{
    /// <summary>
    /// Interaction logic for GameDisplay.xaml
    /// </summary>
    public partial class GameDisplay : IPage
    {
        /// <summary>
        /// The current state of the game.
        /// </summary>
        private enum GameState
        {
            /// <summary>
            /// A wave of attackers.
            /// </summary>
            Wave,

            /// <summary>
            /// Evolution process evaluation.
            /// </summary>
            WaveEndScreen,

            /// <summary>
            /// Place walls and towers.
            /// </summary>
            BuildBase,

            /// <summary>
            /// Show victory screen.
            /// </summary>
            VictoryScreen,

            /// <summary>
            /// Show defeat screen.
            /// </summary>
            DefeatScreen
        }

        // Handlers used for managing asynchronous content loading.
        private EventHandler hEventHandlerClose;
        /// <summary>
        /// Kept as a field so the same delegate instance can be removed from the storyboard's
        /// Completed event once the fade-out ends.
        /// </summary>
        private EventHandler hEventHandlerFadeOff;

        // Storyboards used to fade in and out the canvas to animated the change of game state.
        private Storyboard hStoryboardFadeOut, hStoryboardFadeIn;

        /// <summary>
        /// Only one state object is live at a time; it is replaced in SetNewState and cleared when
        /// its fade-out completes.
        /// </summary>
        private IGameState hCurrentState;

        /// <summary>
        /// Read by AnimationCompleted to pick the next state, so it must describe the state being
        /// closed, not the next one.
        /// </summary>
        private GameState CurrentState;
        /// <summary>
        /// Starts at 1 and is incremented after each wave end screen, so the tenth wave is the last
        /// one fought.
        /// </summary>
        private int iCurrentWave = 1;
        /// <summary>
        /// The population persists across waves so that each evaluation evolves from the previous
        /// generation.
        /// </summary>
        private Population hCurrentPopulation;

        private GameBase hGameBase;
        /// <summary>
        /// Holds the attackers of the current wave so the wave end screen can evaluate the same
        /// individuals that fought.
        /// </summary>
        private List<AttackingElement> vAttackers;

        public GameDisplay()
        {
            InitializeComponent();

            // Create new event handlers for the asynchronous process.
            hEventHandlerClose = new EventHandler(hCurrentState_ReadyToClose);
            hEventHandlerFadeOff = new EventHandler(AnimationCompleted);

            // Both storyboards target GlobalCanvas by name, so they must be begun with this page
            // as the containing object.
            hStoryboardFadeIn = (Storyboard)((Grid)Content).Resources["CanvasFadeIn"];
            hStoryboardFadeOut = (Storyboard)((Grid)Content).Resources["CanvasFadeOut"];

            // Load background.
            try
            {
                // A failure here only leaves the default background; the game still starts after
                // the message box.
                Background = new ImageBrush(ResourceLoader.LoadImage("Background.jpg")[0]);
                ((ImageBrush)Background).Stretch = Stretch.Fill;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed loading background: " + ex.Message);
            }

            // Instantiate evolution engine with the preferences in the Options page.
            hCurrentPopulation = Factory.CreateNewPopulation(GameOptions.Instance.PopulationSize);
            // Options are read once at construction, so changes made during a game take effect
            // only in a new game.
            hCurrentPopulation.CrossoverProbability = GameOptions.Instance.CrossoverProbability;
            hCurrentPopulation.MutationProbabiliy = GameOptions.Instance.MutationProbability;

            // Initiate the player's base.
            hGameBase = new GameBase();

            // First game state is the placement of initial walls and towers.
            SetNewState(GameState.BuildBase);
        }

        /// <summary>
        /// Every branch assigns hCurrentState; a new enum value without a case would leave it null
        /// and fail when subscribing.
        /// </summary>
        private void SetNewState(GameState newState)
        {
            CurrentState = newState;
            switch (newState)
            {
                case GameState.Wave:
                    // A fresh set of attackers is built from the population before every wave.
                    vAttackers = Factory.CreateAttackers(hCurrentPopulation);
                    hCurrentState = new Wave(GameCanvas, StatusPanel, new System.Collections.ObjectModel.ReadOnlyCollection<AttackingElement>(vAttackers), hGameBase, iCurrentWave);
                    break;

                case GameState.WaveEndScreen:
                    // Growing the population before evaluation makes the next generation larger,
                    // by 0, 1 or 2 depending on difficulty.
                    hCurrentPopulation.Size += GameOptions.Instance.PopulationIncrement;
                    hCurrentState = new WaveEndScreen(GameCanvas, StatusPanel, hCurrentPopulation, Factory.CreateNewEvaluator(vAttackers), iCurrentWave);
                    break;

                case GameState.VictoryScreen:
                    hCurrentState = new VictoryScreen(GameCanvas, StatusPanel);
                    break;

                case GameState.BuildBase:
                    hCurrentState = new BuildBase(GameCanvas, StatusPanel, hGameBase);
                    break;

                case GameState.DefeatScreen:
                    hCurrentState = new DefeatScreen(GameCanvas, StatusPanel);
                    break;
            }
            // The handler is detached again in AnimationCompleted, so each state object is
            // subscribed exactly once.
            hCurrentState.ReadyToClose += hEventHandlerClose;
            hStoryboardFadeIn.Begin(this);
        }

        /// <summary>
        /// Closing is deferred until the fade-out finishes, so the canvas is cleared only when it
        /// is invisible.
        /// </summary>
        private void hCurrentState_ReadyToClose(object sender, EventArgs e)
        {
            // Subscribed only for this fade-out and removed in AnimationCompleted, so the shared
            // storyboard does not fire the transition twice.
            hStoryboardFadeOut.Completed += hEventHandlerFadeOff;
            hStoryboardFadeOut.Begin(this);
        }

        /// <summary>
        /// Runs once per state change: detaches both handlers, clears the drawing surfaces, then
        /// picks the next state from the one just closed.
        /// </summary>
        private void AnimationCompleted(object sender, EventArgs e)
        {
            hStoryboardFadeOut.Completed -= hEventHandlerFadeOff;
            hCurrentState.ReadyToClose -= hEventHandlerClose;
            hCurrentState = null;

            // Clearing both panels before the next state is built means each state starts on an
            // empty canvas and status panel.
            GameCanvas.Children.Clear();
            StatusPanel.Children.Clear();

            switch (CurrentState)
            {
                case GameState.Wave:
                    // A destroyed base loses in any wave, the tenth included; surviving the tenth
                    // wave wins.
                    if (hGameBase.IsDestroyed)
                        SetNewState(GameState.DefeatScreen);
                    else if (iCurrentWave < 10)
                    {
                        // Hit points are restored only after a survived wave, so damage does
                        // not carry over between waves.
                        hGameBase.ResetHitPoints();
                        SetNewState(GameState.WaveEndScreen);
                    }
                    else
                        SetNewState(GameState.VictoryScreen);
                    break;

                case GameState.WaveEndScreen:
                    // With the first build before wave 1, the base can also be expanded before
                    // waves 3, 6 and 9.
                    iCurrentWave++;

                    // After every third wave build another section of wall and tower.
                    if (iCurrentWave % 3 == 0)
                        SetNewState(GameState.BuildBase);
                    else
                        SetNewState(GameState.Wave);
                    break;

                case GameState.VictoryScreen:
                case GameState.DefeatScreen:
                    // Both end screens return to the main menu through the hosting page's command
                    // handler.
                    OnPageCommand(new PageCommandEventArgs(PageCommandType.OK, "mainmenu"));
                    break;

                case GameState.BuildBase:
                    SetNewState(GameState.Wave);
                    break;
            }
        }
    }
}
