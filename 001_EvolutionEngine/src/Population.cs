/*
 * Runs a generational genetic algorithm: the population starts as random individuals of the
 * genome, and each Evolve call scores the current generation through the selector, then builds a
 * full replacement generation by crossover or copying of selected parents, followed by mutation.
 * The selector falls back to roulette selection when none is given. Size sets how many individuals
 * the next build creates, while CurrentSize reports how many are actually held.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EvolutionEngine
{
    public class Population
    {
        #region Variables
        private Genome hGenome;
        private int cIndividuals;
        private List<Individual> vIndividuals;
        private IPopulationSelector hSelector;
        /// <summary>
        /// By default each allele mutates with chance 0.05, and each child comes from crossover
        /// with chance 0.8.
        /// </summary>
        private double probMutation = 0.05d;
        private double probCrossover = 0.8d;
        private static Random rnd = new Random();
        #endregion

        #region Constructor
        public Population(Genome g, int initial_population, IPopulationSelector selector)
        {
            hGenome = g;
            hSelector = selector;
            cIndividuals = initial_population;
            // Individuals are built before the selector is chosen, since building them needs only
            // the genome and the count.
            RegenerateIndividuals();
            if (selector == null)
            {
                hSelector = new RouletteSelector();
            }
            else
            {
                hSelector = selector;
            }
        }
        public Population(Genome g, int initial_population)
            : this(g, initial_population, null)
        {
        }
        public Population(Genome g)
            : this(g, 100, null)
        {
        }
        #endregion

        #region Properties
        public int Size
        {
            get { return cIndividuals; }
            set
            {
                // Changing Size does not resize the current list; RegenerateIndividuals or the
                // next Evolve builds that many.
                if (value < 2)
                    throw new ArgumentException("Population size cannot be smaller than 2.");
                cIndividuals = value;
            }
        }
        public int CurrentSize
        {
            get { return vIndividuals.Count; }
        }
        public double MutationProbabiliy
        {
            get { return probMutation; }
            set
            {
                if (value > 1.0d || value < 0.0d)
                {
                    throw new ArgumentException("Mutation probability out of range [0,1].");
                }
                probMutation = value;
            }
        }
        public double CrossoverProbability
        {
            get { return probCrossover; }
            set
            {
                if (value > 1.0d || value < 0.0d)
                {
                    throw new ArgumentException("Crossover probability out of range [0,1].");
                }
                probCrossover = value;
            }
        }
        public ReadOnlyCollection<Individual> Individuals
        {
            get { return new ReadOnlyCollection<Individual>(vIndividuals); }
        }
        public IPopulationSelector PopulationSelector
        {
            get { return hSelector; }
            set
            {
                if (value == null)
                    throw new ArgumentException("PopulationSelector must be defined, no null instance allowed.");
                hSelector = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Discards the current individuals and fills a fresh list with Size random individuals.
        /// </summary>
        public void RegenerateIndividuals()
        {
            vIndividuals = new List<Individual>(cIndividuals);
            for (int a = 0; a < cIndividuals; a++)
            {
                vIndividuals.Add(new Individual(hGenome));
            }
        }
        public void Evolve(IFitnessEvaluator eval)
        {
            // Update must come first so Select draws from this generation's scores; the indices it
            // returns refer to vIndividuals, which is replaced only after the loop.
            hSelector.Update(Individuals, eval);
            List<Individual> vNewIndividuals = new List<Individual>(this.cIndividuals);
            Individual idv;
            for (int a = 0; a < cIndividuals; a++)
            {
                if (rnd.NextDouble() < probCrossover)
                {
                    Individual individual_a = vIndividuals[hSelector.Select()];
                    Individual individual_b = vIndividuals[hSelector.Select()];
                    // The crossover point runs from 0 to the gene count minus one, so a point of 0
                    // makes the child a copy of the second parent.
                    idv = new Individual(individual_a, individual_b, rnd.Next(hGenome.Genes.Count));
                }
                else
                {
                    // Otherwise the child is a copy of one selected parent.
                    idv = new Individual(vIndividuals[hSelector.Select()]);
                }
                if (probMutation > 0.0d)
                {
                    idv.Mutate(hGenome, probMutation);
                }
                vNewIndividuals.Add(idv);
            }
            // The old generation is dropped all at once; an individual lives on only if it was
            // selected and copied.
            vIndividuals = vNewIndividuals;
        }
        #endregion
    }
}
