/*
 * Base for selectors: Update scores every individual through an evaluator and keeps the raw
 * scores, their extremes, their mean and normalized shares, which subclasses read in Select to
 * return an index in the same order as the population. Population.Evolve calls Update at the start
 * of each generation, before any Select.
 */
using System;
using System.Collections.Generic;

namespace EvolutionEngine
{
    public abstract class IPopulationSelector
    {
        #region Variables
        protected double[] vNormalizedFitness;
        protected double[] vFitness;
        protected double maxFitness;
        protected double avgFitness;
        protected double minFitness;
        #endregion

        #region Methods
        public abstract int Select();

        public void Update(ICollection<Individual> vPop, IFitnessEvaluator hEvaluator)
        {
            // Extremes start at the opposite limits so the first score replaces both.
            maxFitness = double.MinValue;
            minFitness = double.MaxValue;
            double totalFitness = 0;
            vFitness = new double[vPop.Count];
            // Scores are stored in enumeration order, which is the index order Select returns.
            IEnumerator<Individual> it = vPop.GetEnumerator();
            int i = 0;
            while (it.MoveNext())
            {
                vFitness[i] = hEvaluator.ComputeFitness(it.Current);
                maxFitness = Math.Max(vFitness[i], maxFitness);
                minFitness = Math.Min(vFitness[i], minFitness);
                totalFitness += vFitness[i];
                i++;
            }
            // An empty population divides zero by zero, leaving the average as NaN.
            avgFitness = totalFitness / vPop.Count;
            // Normalized fitness array
            vNormalizedFitness = new double[vFitness.Length];
            for (int a = 0; a < vFitness.Length; a++)
            {
                // Each share is fitness over the total, so the shares sum to 1 when all scores are
                // non-negative; scores 1, 3 give 0.25 and 0.75. A zero total gives equal shares.
                vNormalizedFitness[a] = totalFitness == 0 ? 1.0 / vFitness.Length : vFitness[a] / totalFitness;
            }
        }
        #endregion

        #region Properties
        public double MaxFitness
        {
            get { return maxFitness; }
        }
        public double MinFitness
        {
            get { return minFitness; }
        }
        public double AvgFitness
        {
            get { return avgFitness; }
        }
        #endregion
    }
}
