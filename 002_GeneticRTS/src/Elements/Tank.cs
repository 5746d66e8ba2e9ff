using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Assets;

namespace GeneticRTS.Elements
{
    /// <summary>
    /// This is the interface for an Army's Tank element that will be inserted in a gamecontroller instance.
    /// </summary>
    public partial class Tank : AttackingElement
    {
        /// <summary>
        /// Kept to pick the sprite size; the health ratio also sets speed and hit points.
        /// </summary>
        private double ratio;

        /// <summary>
        /// Initialize an instance of the Tank class.
        /// </summary>
        /// <param name="position">Initial position of the object.</param>
        /// <param name="target">Initial target that has to be reached.</param>
        public Tank(Point position, Point target, double healthRatio)
            : base(position, target, 8 * (2 - healthRatio))
        {
            ratio = healthRatio;
            // A ratio below 0.1 rounds to 0 HP, so such a tank starts dead without raising Died.
            cHealthPoints = (int)Math.Round(5.0 * healthRatio);
            fFlying = false;
        }

        public override IList<ImageSource> ConstructGraphics()
        {
            // Ratio 1.2 and up uses the large sprite, 0.8 up to 1.2 the medium one, and smaller
            // ratios the small one.
            if (ratio >= 1.2)
                return ResourceLoader.LoadImage("LargeTank.png");
            else
                if (ratio >= 0.8)
                    return ResourceLoader.LoadImage("MediumTank.png");
                else
                    return ResourceLoader.LoadImage("SmallTank.png");
        }

        public override IList<ImageSource> ConstructWreckGraphics()
        {
            return ResourceLoader.LoadImage("Wreck.png");
        }

        public override GameElement Clone()
        {
            return new Tank(Position, Target, ratio);
        }
    }
}
