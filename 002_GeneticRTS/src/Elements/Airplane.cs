/*
 * Defines an attacking unit whose one ratio, passed in as healthRatio, trades speed against health
 * and picks its picture. Clone rebuilds the unit from its position, target and that ratio.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Assets;

namespace GeneticRTS.Elements
{
    public class Airplane : AttackingElement
    {
        double ratio;

        /// <summary>
        /// Speed is 14 * (2 - ratio), so ratio 0.5 gives 21 and 1.5 gives 7. Health is 3 * ratio
        /// rounded, so 1.0 gives 3 and 1.2 gives 4 (3.6 rounded).
        /// </summary>
        public Airplane(Point position, Point target, double healthRatio)
            :
            base(position, target, 14.0 * (2.0 - healthRatio)) // faster if weaker
        {
            ratio = healthRatio;
            cHealthPoints = (int)Math.Round(3.0 * healthRatio);
            fFlying = true;
        }

        public override IList<ImageSource> ConstructGraphics()
        {
            // test first in the extreme case
            if (ratio >= 1.2)
            {
                return ResourceLoader.LoadImage("Bomber.png");
            }
            else if (ratio >= 0.8)
            {
                return ResourceLoader.LoadImage("Fighter.png");
            }
            else
            {
                return ResourceLoader.LoadImage("Jet.png");
            }
        }

        public override IList<ImageSource> ConstructWreckGraphics()
        {
            return ResourceLoader.LoadImage("Wreck.png");
        }

        public override GameElement Clone()
        {
            return new Airplane(Position, Target, ratio);
        }
    }
}
