using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Assets
{
    /// <summary>
    /// Loads what the game embeds in its own assembly: images (build action Resource), localized
    /// strings (the Strings tables, one satellite assembly per language) and styles.
    /// </summary>
    public static class ResourceLoader
    {
        /// <summary>
        /// Looks strings up in the current UI culture, which GameOptions.Language sets; English is
        /// the neutral language.
        /// </summary>
        private static ResourceManager hStrings = new ResourceManager("GeneticRTS.Assets.Strings", typeof(ResourceLoader).Assembly);

        /// <summary>
        /// Decodes an image of Assets/Images into its frames: a GIF may hold several, which
        /// UIProxy animates; PNG and JPEG hold one.
        /// </summary>
        public static IList<ImageSource> LoadImage(string name)
        {
            BitmapDecoder decoder = BitmapDecoder.Create(new Uri("pack://application:,,,/Assets/Images/" + name), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            List<ImageSource> vFrames = new List<ImageSource>(decoder.Frames.Count);
            foreach (BitmapFrame frame in decoder.Frames)
            {
                vFrames.Add(frame);
            }
            return vFrames;
        }

        public static string LoadString(string key)
        {
            return hStrings.GetString(key);
        }

        /// <summary>
        /// Wraps the localized text of the given key in a FlowDocument, for the Options page's
        /// description viewer.
        /// </summary>
        public static FlowDocument LoadDocument(string name)
        {
            return new FlowDocument(new Paragraph(new Run(LoadString(name))));
        }

        /// <summary>
        /// The style of the Border behind BuildBase's points display: rounded corners, a thin dark
        /// edge.
        /// </summary>
        public static Style LoadBorderStyle()
        {
            Style style = new Style(typeof(Border));
            style.Setters.Add(new Setter(Border.CornerRadiusProperty, new CornerRadius(8.0)));
            style.Setters.Add(new Setter(Border.BorderThicknessProperty, new Thickness(1.5)));
            style.Setters.Add(new Setter(Border.BorderBrushProperty, Brushes.DarkSlateGray));
            return style;
        }
    }
}
