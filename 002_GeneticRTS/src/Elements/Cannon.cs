/*
 * Ground-only turret: it hits only non-flying attackers, dealing 5 damage every 2 seconds within
 * range 16, for one construction point.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace GeneticRTS.Elements
{
	// This class represents a tidy land turret.
	public class Cannon : DefendingElement
	{
		public Cannon(Point position) : base(position)
		{
			cReloadTime = 2.0;
			fAttacksFlying = false;
			iDamage = 5;
			iRange = 16;
			iCost = 1;
		}
		
		public override IList<ImageSource> ConstructGraphics()
		{
			return Assets.ResourceLoader.LoadImage("Cannon.gif");
		}
		
		/// <summary>
		/// Gives a new Cannon at the same position, with a zeroed reload timer and no Shoot
		/// subscribers.
		/// </summary>
		public override GameElement Clone()
		{
			return new Cannon(Position);
		}
	}
}
