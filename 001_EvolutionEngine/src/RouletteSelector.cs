/*
 * Picks an index with probability equal to its normalized fitness share, by walking one random
 * roll along the cumulative shares.
 */
using System;

namespace EvolutionEngine
{
    public class RouletteSelector : IPopulationSelector
    {
        private static Random rnd = new Random(DateTime.Now.GetHashCode());
        #region Overrides
        public override int Select()
        {
            double randomRoll = rnd.NextDouble();
            if (vNormalizedFitness == null)
            {
                throw new Exception("PopulationSelector not initialized. You must call Update before calling Select.");
            }
            for (int a = 0; a < vNormalizedFitness.Length; a++)
            {
                // With shares 0.25 and 0.75, a roll of 0.6 passes index 0, drops to 0.35 and stops
                // at index 1.
                if (randomRoll <= vNormalizedFitness[a])
                {
                    return a;
                }
                randomRoll -= vNormalizedFitness[a];
            }
            // Rounding can leave the roll above the summed shares, so the last index is the
            // fallback.
            return vNormalizedFitness.Length - 1;
        }
        #endregion

    }
}
