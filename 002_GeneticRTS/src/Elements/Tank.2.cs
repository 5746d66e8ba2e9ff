using System;
using System.Windows;

namespace GeneticRTS.Elements
{
    public class Tank : AttackingElement
    {
        public Tank(Point position, Point target)
            :
            this(position, target, 1.0) { }

        /// <summary>
        /// Ratio trades health for speed: ratio 0.5 gives speed 6.75 and 5 health; ratio 1.5 gives
        /// speed 2.25 and 15 health.
        /// </summary>
        public Tank(Point position, Point target, double healthRatio) :
            base(position, target, 4.5 * (2.0 - healthRatio)) {
                cHealthPoints = (int)Math.Round(10.0 * healthRatio);
                fFlying = false;
        }

        public override GameElement Clone()
        {
            // Clones use ratio 1.0 and do not keep the original's stats.
            return new Tank (Position, Target);
        }
    }
}
