using System;
using System.Windows;

namespace GeneticRTS.Elements
{
	// This is the base class for all the defending elements.
	// Each one will define how much range they should have, damage per second etc.
	public abstract class DefendingElement : GameElement
	{
		protected int iRange;
		protected bool fAttacksFlying;
		protected double cReloadTime;  // measured in seconds
		private double cReload;
		protected int iDamage;
		protected int iCost;
		
		public DefendingElement(Point position) : base(position) {}
		protected DefendingElement() {}
		
		public int Range { get { return iRange; } }
		public bool AttacksFlying { get { return fAttacksFlying; } }
		public double ReloadTime { get { return cReloadTime; } }
		public int Damage { get { return iDamage; } }
		public int Cost { get { return iCost; } }
		
		public override void Update(double dSeconds)
		{
			// cReload keeps dropping below zero while idle. Any value at or below zero means ready
			// to fire.
			cReload -= dSeconds;
			
			// Let the base class update as well.
			base.Update(dSeconds);
		}

		// Implement the event shooting notification.
		public delegate void ShootHandler(DefendingElement source);
		public event ShootHandler Shoot;
		
		// Notify subscribers that this element has fired.
		public void OnShoot()
		{
			// Shoot is null when nothing has subscribed.
			if (Shoot != null)
				Shoot(this);
		}
		
		// Overload visitor pattern methods (double dispatch).

		public override void Interact(GameElement other)
		{
			other.Interact(this);
		}
		
		public override void Interact(DefendingElement other)
		{
		}
		
		public override void Interact(AttackingElement other)
		{
			// air defences can't fire at land attackers, and vice versa
			if (AttacksFlying != other.IsFlying)
				return;
			
			// Account for time of the last fire.
			if (DistanceFrom(other) <= iRange  &&  cReload <= 0)
			{
				Rotation = AngleTowards(other.Position);

				// The reload resets to the full reload time, so Cannon, for example, fires at most
				// once every 2 seconds.
				cReload = cReloadTime;
				
				other.HealthPoints -= iDamage;
				
				OnShoot();
			}
		}
	}
}
