/*
 * Defines a defending cannon whose stats are set after the base constructor runs: it can hit
 * flying units, reloads in 2.0, deals 4 damage at range 22 and costs 2.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Assets;

namespace GeneticRTS.Elements
{
    public class SamCannon : DefendingElement
    {
        public SamCannon(Point position) : base(position) { 
            cReloadTime = 2.0;
            fAttacksFlying = true;
            iDamage = 4;
            iRange = 22;
            iCost = 2;
        }  

        public override IList<ImageSource> ConstructGraphics()
        {
            return ResourceLoader.LoadImage("SamCannon.gif");
        }

        public override GameElement Clone()
        {
            return new SamCannon(Position);
        }
    }
}
