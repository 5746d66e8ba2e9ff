/*
 * Options page that copies the GameOptions singleton into its controls and writes them back. The
 * constructor fills localized labels, selects the current language and difficulty, and loads
 * slider values with their percent labels. Only after that does it attach the slider handlers. OK
 * saves every setting before asking for mainmenu, Cancel asks for mainmenu without saving, and the
 * Enter methods swap the help document.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace GeneticRTS.Pages
{
	public partial class Options : IPage
	{
		public Options()
		{
			InitializeComponent();

			// Go through all the header labels and add proper texts to them:
			GroupLanguage.Header = Assets.ResourceLoader.LoadString("Options_Languages");
			// Each language item carries a two-letter ISO code in its Tag. The item matching the
			// current culture is selected and every other item is cleared.
			foreach (ComboBoxItem item in ComboLanguage.Items)
			{
				if ((string)(item.Tag) == GameOptions.Instance.GetCultureInfo().TwoLetterISOLanguageName)
				{
					item.IsSelected = true;
				}
				else
				{
					item.IsSelected = false;
				}
			}

			GroupEvolution.Header = Assets.ResourceLoader.LoadString("Options_Evolution");
			LabelCrossover.Content = Assets.ResourceLoader.LoadString("Options_Crossover");
			LabelMutation.Content = Assets.ResourceLoader.LoadString("Options_Mutation");
			SliderCrossover.Value = GameOptions.Instance.CrossoverProbability;
			SliderMutation.Value = GameOptions.Instance.MutationProbability;
			// Casting to int truncates, so a probability of 0.257 shows as 25%.
			NumCrossover.Content = (int)(GameOptions.Instance.CrossoverProbability * 100) + "%";
			NumMutation.Content = (int)(GameOptions.Instance.MutationProbability * 100) + "%";

			GroupDifficulty.Header = Assets.ResourceLoader.LoadString("Options_Difficulty");
			// Item i is selected when GetNthDifficulty(i) equals the current difficulty. The
			// combo's item order must follow GetNthDifficulty's indexing, because OK maps
			// SelectedIndex back through it.
			for (int i = 0; i < ComboDifficulty.Items.Count; i++)
			{
				if (GameOptions.GetNthDifficulty(i) == GameOptions.Instance.Difficulty)
				{
					( (ComboBoxItem)(ComboDifficulty.Items[i]) ).IsSelected = true;
				}
			}

			ButtOK.Content = Assets.ResourceLoader.LoadString("Options_OK");
			ButtCancel.Content = Assets.ResourceLoader.LoadString("Options_Cancel");
			// Attached after the initial Value assignments so those assignments don't fire the
			// handlers. The labels were already filled above.
			SliderCrossover.ValueChanged += new RoutedPropertyChangedEventHandler<double>(SliderCrossover_ValueChanged);
			SliderMutation.ValueChanged += new RoutedPropertyChangedEventHandler<double>(SliderMutation_ValueChanged);
		}
		
		private void SliderMutation_ValueChanged(Object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			NumMutation.Content = (int)(SliderMutation.Value * 100) + "%";
		}
		
		private void SliderCrossover_ValueChanged(Object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			NumCrossover.Content = (int)(SliderCrossover.Value * 100) + "%";
		}

		/// <summary>
		/// Stores the culture named by the selected item's Tag, the raw slider values, and the
		/// difficulty at SelectedIndex, then requests the mainmenu page.
		/// </summary>
		private void ButtOKClicked(Object sender, RoutedEventArgs e)
		{
			ComboBoxItem item = (ComboBoxItem)(ComboLanguage.SelectedItem);
			String str = (string)(item.Tag);
			GameOptions.Instance.SetCultureInfo(System.Globalization.CultureInfo.GetCultureInfo(str));
			
			GameOptions.Instance.CrossoverProbability = SliderCrossover.Value;
			GameOptions.Instance.MutationProbability = SliderMutation.Value;

			int i = ComboDifficulty.SelectedIndex;
			GameOptions.Instance.Difficulty = GameOptions.GetNthDifficulty(i);

			OnPageCommand(new PageCommandEventArgs(PageCommandType.OK, "mainmenu"));
		}
		
		/// <summary>
		/// Leaves GameOptions untouched and sends the same OK command to mainmenu that saving does.
		/// </summary>
		private void ButtCancelClicked(Object sender, RoutedEventArgs e)
		{
			OnPageCommand(new PageCommandEventArgs(PageCommandType.OK, "mainmenu"));
		}
		
		public void EnterLanguage(Object sender, RoutedEventArgs e)
		{
			// Each Enter method shows its own help document in the shared DescriptionViewer,
			// replacing whichever one was shown before.
			DescriptionViewer.Document = Assets.ResourceLoader.LoadDocument("DescLanguages");
		}
		
		public void EnterEvolution(Object sender, RoutedEventArgs e)
		{
			DescriptionViewer.Document = Assets.ResourceLoader.LoadDocument("DescEvolution");
		}
		
		public void EnterDifficulty(Object sender, RoutedEventArgs e)
		{
			DescriptionViewer.Document = Assets.ResourceLoader.LoadDocument("DescDifficulty");
		}
	}
}
