/*
 * Represents a candidate solution as one allele index per genome gene, created at random, as a
 * copy, or by single-point crossover of two parents, then optionally mutated; one shared static
 * generator supplies the random draws.
 */
using System;
using System.Collections.Generic;

namespace EvolutionEngine
{
    public class Individual
    {
        #region Variables
        private int[] vAlleles;
        /// <summary>
        /// Neither the copy nor the crossover constructor carries this over, so it starts at zero
        /// there.
        /// </summary>
        private int tag;
        private static Random rnd = new Random(DateTime.Now.GetHashCode());
        #endregion

        #region Properties
        public int[] Alleles
        {
            get { return vAlleles; }
            set
            {
                // Only the length is checked; the given array itself is stored, not a copy.
                if (vAlleles.Length != value.Length)
                {
                    throw new ArgumentException("Alleles not set or wrong number of alleles.");
                }
                vAlleles = value;
            }
        }
        public int Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        #endregion

        #region Constructors
        public Individual(Genome g)
        {
            vAlleles = new int[g.Genes.Count];
            for (int a = 0; a < vAlleles.Length; a++)
            {
                // Each index is drawn from 0 up to, but not including, that gene's allele count.
                vAlleles[a] = rnd.Next(g.Genes[a].Alleles.Count);
            }
        }
        public Individual(Individual copy)
        {
            vAlleles = new int[copy.vAlleles.Length];
            copy.vAlleles.CopyTo(vAlleles, 0);
        }
        public Individual(Individual pA, Individual pB, int xPoint)
        {
            if (pA.vAlleles.Length < xPoint)
            {
                throw new ArgumentException("xPoint (" + xPoint + ") out of genome range.");
            }
            vAlleles = new int[pA.vAlleles.Length];
            int i = 0;
            // Positions below xPoint come from pA and the rest from pB; with four genes and xPoint
            // 2 the child is pA[0], pA[1], pB[2], pB[3].
            for (; i < xPoint; i++)
            {
                vAlleles[i] = pA.vAlleles[i];
            }
            for (; i < pB.vAlleles.Length; i++)
            {
                vAlleles[i] = pB.vAlleles[i];
            }
        }
        #endregion

        #region Methods
        public void Mutate(Genome g, double prob)
        {
            for (int a = 0; a < vAlleles.Length; a++)
            {
                // Each position is redrawn independently with chance prob, and a redraw may land
                // on the same allele.
                if (rnd.NextDouble() < prob)
                {
                    vAlleles[a] = rnd.Next(g.Genes[a].Alleles.Count);
                }
            }
        }
        #endregion
    }
}
