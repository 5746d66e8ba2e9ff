/*
 * Fills the credits page with localized text, a logo and a list of names shown in random order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Assets;

namespace GeneticRTS.Pages
{
    public partial class Credits : IPage
    {
        public Credits()
        {
            InitializeComponent();
            ButtBack.Content = ResourceLoader.LoadString("Menu_Back");
            STILogo.Source = ResourceLoader.LoadImage("STI.gif")[0];
            List<string> list = new List<string>(2);
            list.Add("Alex Example");
            list.Add("Sam Sample");
            list.Add("Jordan Demo");            
            Random rnd = new Random(DateTime.Now.Second);
            int i = rnd.Next(list.Count);
            // Each pass appends a randomly chosen name followed by two line breaks, then removes
            // that name, until one name is left. With three names, two are picked here.
            do
            {
				TextNames.Inlines.Add(new Run(list[i]));
				TextNames.Inlines.Add(new LineBreak());
				TextNames.Inlines.Add(new LineBreak());
				list.Remove(list[i]);
                i = rnd.Next(list.Count);
            }
            while (list.Count > 1);

			// The last remaining name goes at the end, with no line breaks after it.
			TextNames.Inlines.Add(new Run(list[0]));
        }

        public void BackClicked(object sender, RoutedEventArgs e)
        {
            OnPageCommand(new PageCommandEventArgs(PageCommandType.OK, "mainmenu"));
        }
    }
}
