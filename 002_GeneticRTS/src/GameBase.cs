using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Assets;
using GeneticRTS.Elements;

namespace GeneticRTS
{
    /// <summary>
    /// The player's base: the tower at the centre of the map, its hit points, and the defenses
    /// placed around it, which stay across every build phase and wave of a game.
    /// </summary>
    public class GameBase
    {
        #region Attributes

        private const int cMaxHitPoints = 100;
        private List<DefendingElement> vDefenses = new List<DefendingElement>();
        private int cConstructionPoints;
        private int cHitPoints = cMaxHitPoints;

        #endregion

        /// <summary>
        /// A new base starts with the construction points of the current difficulty.
        /// </summary>
        public GameBase()
        {
            cConstructionPoints = GameOptions.Instance.ConstructionPoints;
        }

        #region Properties

        /// <summary>
        /// The defenses placed so far, in placing order.
        /// </summary>
        public ReadOnlyCollection<DefendingElement> Defenses
        {
            get { return vDefenses.AsReadOnly(); }
        }

        /// <summary>
        /// The points left to build defenses with.
        /// </summary>
        public int ConstructionPoints
        {
            get { return cConstructionPoints; }
        }

        public int HitPoints
        {
            get { return cHitPoints; }
        }

        public bool IsDestroyed
        {
            get { return (cHitPoints <= 0); }
        }

        #endregion

        /// <summary>
        /// Places a defense and pays its cost.
        /// </summary>
        public void Add(DefendingElement element)
        {
            vDefenses.Add(element);
            cConstructionPoints -= element.Cost;
        }

        /// <summary>
        /// Takes a defense away and gives its cost back.
        /// </summary>
        public void Remove(DefendingElement element)
        {
            vDefenses.Remove(element);
            cConstructionPoints += element.Cost;
        }

        /// <summary>
        /// An attacker that reaches the tower takes off its remaining health points.
        /// </summary>
        public void Hit(AttackingElement attacker)
        {
            cHitPoints -= attacker.HealthPoints;
        }

        public void ResetHitPoints()
        {
            cHitPoints = cMaxHitPoints;
        }

        public IList<ImageSource> GetGraphics()
        {
            return ResourceLoader.LoadImage("Tower.png");
        }
    }
}
