/*
 * Defines a ground attacker with fixed traits: speed 3, 15 health points and no ratio. Clone
 * copies only position and target, and its wreck uses the same picture as the airplane's.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Assets;

namespace GeneticRTS.Elements
{
    public class MammothTank : AttackingElement
    {
        public MammothTank(Point position, Point target)
            :
            base(position, target, 3.0) // slow
        {
            cHealthPoints = 15;
            fFlying = false;
        }

        public override IList<ImageSource> ConstructGraphics()
        {
            return ResourceLoader.LoadImage("Mammoth.png");
        }

        public override IList<ImageSource> ConstructWreckGraphics()
        {
            return ResourceLoader.LoadImage("Wreck.png");
        }

        public override GameElement Clone()
        {
            return new MammothTank(Position, Target);
        }
    }
}
