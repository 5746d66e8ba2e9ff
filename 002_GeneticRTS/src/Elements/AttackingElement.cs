using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace GeneticRTS.Elements
{
    /// <summary>
    /// Elements that are aim for the base. They reduce its life.
    /// </summary>
    public abstract class AttackingElement : GameElement
    {
        #region Events and event related delegates

        /// <summary>
        /// General attacking element died event handler.
        /// </summary>
        /// <param name="source">The died object.</param>
        /// <param name="e">Aditional data.</param>
        public delegate void DiedEventHandler(AttackingElement source, EventArgs e);

        /// <summary>
        /// General attacking element reached target event handler.
        /// </summary>
        /// <param name="source">The object that reached the target.</param>
        /// <param name="e">Aditional data.</param>
        public delegate void TargetReachedEventHandler(AttackingElement source, EventArgs e);

        #endregion

        #region Attributes

        /// <summary>
        /// Distance from wich another element may be referred as target reached.
        /// </summary>
        private const double cHitRangeFromTarget = 4.0;

        /// <summary>
        /// Health points.
        /// </summary>
        protected int cHealthPoints;

        /// <summary>
        /// Flag that indicates whether this reached its target or not.
        /// </summary>
        private bool isTargetReached;

        /// <summary>
        /// Flag that indicates whether this is flying or not.
        /// </summary>
        protected bool fFlying;

        #endregion

        /// <summary>
        /// Compose and return the graphics for the wreck of this element.
        /// </summary>
        /// <returns>The list containing the bitmaps for the wreck of this element.</returns>
        public abstract IList<ImageSource> ConstructWreckGraphics();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="position">Initial position of the object.</param>
        /// <param name="target">Initial target that has to be reached.</param>
        /// <param name="speed">The initial speed.</param>
        public AttackingElement(Point position, Point target, double speed)
            : base(position, target, speed)
        { }

        /// <summary>
        /// Default constructor. Will be 0. 0. and not moving.
        /// </summary>
        protected AttackingElement() { }

        /// <summary>
        /// Health points.
        /// </summary>
        public int HealthPoints
        {
            // The raw value may go below zero; anything at or below zero counts as dead.
            get { return cHealthPoints; }
            set
            {
                // Once dead, further changes are ignored so Died is raised at most once.
                if (Dead)
                    return;

                cHealthPoints = value;
                // Died fires on the transition into the dead range, e.g. from 1 to -3.
                if (Dead)
                    OnDied(new EventArgs());
            }
        }

        /// <summary>
        /// Check if this attacking element has any healt points left.
        /// </summary>
        public bool Dead
        {
            get { return (cHealthPoints <= 0); }
        }

        /// <summary>
        /// Check if this attacking element has reached its target.
        /// </summary>
        public bool IsTargetReached
        {
            get { return isTargetReached; }
        }

        /// <summary>
        /// Check if this attacking element is flying.
        /// </summary>
        public bool IsFlying
        {
            get { return fFlying; }
        }

        /// <summary>
        /// This member will be called by the game engine.
        /// It will update the position of the tank taking in account its
        /// current velocity and the time elapsed since last update.
        /// Also the angle will be recomputed.
        /// </summary>
        /// <param name="dSeconds">Seconds elapsed since last call.</param>
        public override void Update(double dSeconds)
        {
            // If target hasn't been marked as "reached" yet, check if it has.
            if (!isTargetReached && DistanceFrom(Target) <= cHitRangeFromTarget)
                OnTargetReached(new EventArgs());

            // Movement continues after the target is reached; only the flag stops further
            // TargetReached events.
            base.Update(dSeconds);
        }

        #region Events

        /// <summary>
        /// General attacking element died event.
        /// </summary>
        public event DiedEventHandler Died;

        /// <summary>
        /// Implementation of the Died event.
        /// This will dies the object and launch the event if it's hooked to any callback.
        /// </summary>
        /// <param name="e">Aditional data.</param>
        protected void OnDied(EventArgs e)
        {
            // Stopping the element before raising the event means handlers see a stationary
            // element.
            Speed = 0;
            if (Died != null)
                Died(this, e);
        }

        /// <summary>
        /// General attacking element has reached its target event.
        /// </summary>
        public event TargetReachedEventHandler TargetReached;

        /// <summary>
        /// Implementation of the TargetReached event.
        /// This will mark the target as reached and launch the event if it's hooked to any callback.
        /// </summary>
        /// <param name="e">Aditional data.</param>
        protected void OnTargetReached(EventArgs e)
        {
            // The flag is set before the handlers run, so a handler that calls Update again does
            // not fire the event twice.
            isTargetReached = true;

            if (TargetReached != null)
                TargetReached(this, e);
        }

        #endregion

        /// <summary>
        /// Generic element interacting with attacking element.
        /// </summary>
        /// <param name="other">The other element.</param>
        public override void Interact(GameElement other)
        {
            // Dead or arrived attackers no longer take part in interactions.
            if (Dead || isTargetReached)
                return;

            // Double dispatch: the other element's overload for AttackingElement decides what
            // happens.
            other.Interact(this);
        }

        /// <summary>
        /// Do nothing because we cannot interact with defending elements, only attack them.
        /// </summary>
        /// <param name="other">Do nothing.</param>
        public override void Interact(DefendingElement other)
        {
        }

        /// <summary>
        /// Do nothing because attacking elements do not interact between each other.
        /// </summary>
        /// <param name="other">Do nothing.</param>
        public override void Interact(AttackingElement other)
        {
        }
    }
}
