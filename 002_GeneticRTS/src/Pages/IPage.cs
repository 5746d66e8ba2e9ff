using System.Windows;
using System.Windows.Controls;

namespace GeneticRTS.Pages
{
    /// <summary>
    /// Pages defines an interface for all the pages/screens of the game.
    /// The user will see and interact with a page one page at a time.
    /// Starting with the Main Menu and ending with the Display Scores/Game Over page.
    /// </summary>
    public abstract class IPage : UserControl
    {
        /// <summary>
        /// An abstract base for the game's pages; the hosting code switches pages through the
        /// PageCommand event.
        /// </summary>
        public IPage() { }

        /// <summary>
        /// PageCommand event.
        /// </summary>
        public event PageCommandHandler PageCommand;

        /// <summary>
        /// An implementation of the PageCommand event.
        /// </summary>
        /// <param name="e">Aditional data for the event associated to this action.</param>
        protected void OnPageCommand(PageCommandEventArgs e)
        {
            // Raising is skipped when no handler is attached, so a page with no host quietly
            // ignores commands.
            if (PageCommand != null)
                PageCommand(this, e);
        }
    }
}
