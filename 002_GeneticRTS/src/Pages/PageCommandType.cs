namespace GeneticRTS.Pages
{
    /// <summary>
    /// What a page asks of the window: OK navigates to the page named by the command, Quit closes
    /// the game.
    /// </summary>
    public enum PageCommandType
    {
        OK,
        Quit
    }
}
