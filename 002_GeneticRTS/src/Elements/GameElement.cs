using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace GeneticRTS.Elements
{
    /// <summary>
    /// Abstract super-class of all the elements that may be inserted in a GameController class.
    /// </summary>
    public abstract class GameElement
    {
        #region Attributes

        /// <summary>
        /// Position.
        /// </summary>
        private Point position;

        /// <summary>
        /// Rotation angle in degrees.
        /// </summary>
        private double angle;

        /// <summary>
        /// Movement vector computed as speed and target.
        /// </summary>
        private Vector velocity;

        /// <summary>
        /// Flag that is set if current target is valid.
        /// </summary>
        private bool fTarget;

        /// <summary>
        /// Target point.
        /// </summary>
        private Point target;

        #endregion

        /// <summary>
        /// Each subclass decides which state is copied into the clone.
        /// </summary>
        public abstract GameElement Clone();

        /// <summary>
        /// Buils up an ImageSource list with the necessary images for an object that can move.
        /// The images are extracted from the "rotating-image" file.
        /// </summary>
        /// <returns>The requested object's images.</returns>
        public abstract IList<ImageSource> ConstructGraphics();

        /// <summary>
        /// Interaction with another element.
        /// </summary>
        /// <param name="other">Interact with another element.</param>
        public abstract void Interact(GameElement other);

        /// <summary>
        /// Interaction with a defending element.
        /// </summary>
        /// <param name="other">Interact with a defending element.</param>
        public abstract void Interact(DefendingElement other);

        /// <summary>
        /// Interaction with an attacking element.
        /// </summary>
        /// <param name="other">Interact with an attacking element.</param>
        public abstract void Interact(AttackingElement other);

        #region Properties

        /// <summary>
        /// Get / Set the current position of the element.
        /// </summary>
        public Point Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Get / Set the current rotation angle of the element.
        /// Expressed in degrees.
        /// </summary>
        public double Rotation
        {
            get { return angle; }
            set { angle = value; }
        }

        /// <summary>
        /// Get / Set the current movement speed.
        /// </summary>
        public double Speed
        {
            // The speed is derived from the velocity, so a stationary element reports 0.
            get { return velocity.Length; } // lenght of the velocity vector is its speed.
            // The direction comes from the current target, so setting a speed keeps heading toward
            // the target.
            set { velocity = ComputeVelocity(value); }
        }

        /// <summary>
        /// Get the current velocity vector.
        /// </summary>
        public Vector Velocity
        {
            get { return velocity; }
        }

        /// <summary>
        /// Get / Set the current target.
        /// Both its velocity vector and rotation angle will be recomputed.
        /// </summary>
        public Point Target
        {
            get { return target; }
            set { 
                // The old speed is read before the target changes, so a new target keeps the same
                // speed along the new direction.
                double speed = this.Speed;
                target = value;
                velocity = ComputeVelocity(speed);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Compute the velocity vector given a new speed and the target that the object has to reach.
        /// </summary>
        /// <param name="speed">The new speed for the object. This will be the lenght of the new velocity vector.</param>
        /// <returns>The new velocity vector.</returns>
        private Vector ComputeVelocity(double speed)
        {
            // When target equals position the difference is a zero vector and Normalize yields NaN
            // components, so the velocity becomes NaN.
            Vector vRes = target - position;
            vRes.Normalize();
            // For position (0,0), target (3,4) and speed 10 the result is (6,8).
            vRes *= speed;

            return vRes;
        }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="position">The new position for this new element.</param>
        /// <param name="target">The target for this new element.</param>
        /// <param name="speed">The speed at which this new element has to move towards its target.</param>
        public GameElement(Point position, Point target, double speed)
       {
            this.position = position;
            this.target = target;
            // Only this constructor sets the flag, so elements built with an angle keep that fixed
            // rotation in Update.
            this.fTarget = true;

            velocity = ComputeVelocity(speed);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="position">The new position for this new element.</param>
        /// <param name="angle">The angle of the new element. This may be important for positioning the walls.</param>
        /// <remarks>The element won't be moving.</remarks>
        public GameElement(Point position, double angle)
        {
            this.position = position;
            this.angle = angle;
            // These elements have no target and keep a zero velocity, so Speed on them reads as 0.
            velocity = new Vector(0, 0);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="position">The new position for this element.</param>
        /// <remarks>The position will be 0 and the element will be static.</remarks>
        public GameElement(Point position)
            : this(position, 0) { }

        /// <summary>
        /// Default constructor. Will be 0. 0. and not moving.
        /// </summary>
        protected GameElement() { }

        /// <summary>
        /// This member will be called by the game engine.
        /// It will update the position of the element taking in account its 
        /// current velocity and the time elapsed since last update.
        /// Also the angle will be recomputed.
        /// </summary>
        /// <param name="dSeconds">Seconds elapsed since last call.</param>
        public virtual void Update(double dSeconds)
        {
            // Simple Euler integration; for velocity (6,8) and 0.5 seconds the element moves by
            // (3,4).
            position += velocity * dSeconds;
            
            // The angle is recomputed every frame for moving elements, even after they have passed
            // the target.
            if (fTarget)
                angle = AngleTowards(target);
        }

        /// <summary>
        /// Distance between the position of this element and another one.
        /// </summary>
        /// <param name="other">The other element.</param>
        /// <returns>The distance.</returns>
        public double DistanceFrom(GameElement other)
        {
            // Absolute values do not change the result since both components are squared.
            double x = Math.Abs(position.X - other.position.X),
                y = Math.Abs(position.Y - other.position.Y);

            return Math.Sqrt(x * x + y * y);
        }

        /// <summary>
        /// Distance between the position of this element and a point.
        /// </summary>
        /// <param name="p">The other point.</param>
        /// <returns>The distance.</returns>
        public double DistanceFrom(Point p)
        {
            double x = Math.Abs(position.X - p.X),
                y = Math.Abs(position.Y - p.Y);

            return Math.Sqrt(x * x + y * y);
        }

        /// <summary>
        /// Compute the angulation (in DEG) between this element and a specific point.
        /// </summary>
        /// <param name="p">The target point.</param>
        /// <returns>The angle in degrees.</returns>
        public double AngleTowards(Point p)
        {
            // The cosine is taken from the upward axis, because screen Y grows downward; at zero
            // distance this divides by zero and gives NaN.
            double cenit = (position.Y - p.Y) / DistanceFrom(p);
            double angle = Math.Acos(cenit) * 180 / Math.PI;

            // Acos only returns 0 to 180 degrees, so the sign is flipped when the point lies to
            // the left, giving a range of -180 to 180.
            if (position.X > p.X)
                angle = -angle;

            return angle;
        }
    }
}
