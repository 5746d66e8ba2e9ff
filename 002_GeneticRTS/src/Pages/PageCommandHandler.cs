namespace GeneticRTS.Pages
{
    /// <summary>
    /// Handler of IPage.PageCommand, raised by a page to ask the window for navigation.
    /// </summary>
    public delegate void PageCommandHandler(object sender, PageCommandEventArgs e);
}
