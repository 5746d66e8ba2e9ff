using System;
using System.Windows.Controls;

namespace GeneticRTS.GameStates
{
    /// <summary>
    /// Base for the screens hosted by the game page; each one draws on the shared canvas and status
    /// panel.
    /// </summary>
    public abstract class IGameState
    {
        protected Canvas hCanvas;
        protected Panel hStatusPanel;

        public IGameState(Canvas drawingCanvas, Panel statePanel)
        {
            hCanvas = drawingCanvas;
            hStatusPanel = statePanel;
        }

        /// <summary>
        /// Notify the class using any instance of this class that this has finished its content
        /// and it needs to be closed.
        /// </summary>
        public event EventHandler ReadyToClose;

        /// <summary>
        /// A state must raise this once it has finished, otherwise the game never moves to the next
        /// state.
        /// </summary>
        protected void OnReadyToClose(EventArgs e)
        {
            if (ReadyToClose != null)
                ReadyToClose(this, e);
        }
    }
}
