/*
 * Tests the evolution engine with xUnit, using small binary genomes and fitness evaluators built
 * here as input to Population, Individual and RouletteSelector. CountOnes gives a fitness that
 * evolution should raise. ScoreByTag fixes each individual's score through its Tag, so that
 * selection choices and statistics can be predicted exactly. The helper builders keep no state, so
 * each test sets up its own objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvolutionEngine;
using Xunit;

namespace GeneticRTS.Tests
{
    public class EvolutionEngineTests
    {
        /// <summary>
        /// Scores an individual by how many of its genes hold allele 1.
        /// </summary>
        private class CountOnes : IFitnessEvaluator
        {
            public double ComputeFitness(Individual i)
            {
                // Fitness ranges from 0 to the gene count, e.g. alleles 1,0,1 score 2.
                return i.Alleles.Count(a => a == 1);
            }
        }

        /// <summary>
        /// Scores an individual with the value at its Tag.
        /// </summary>
        private class ScoreByTag : IFitnessEvaluator
        {
            private double[] vScores;

            public ScoreByTag(params double[] scores)
            {
                vScores = scores;
            }

            public double ComputeFitness(Individual i)
            {
                // Tag must be a valid index into the scores; Tagged numbers individuals 0 to
                // count-1 so they line up.
                return vScores[i.Tag];
            }
        }

        /// <summary>
        /// Each gene has two alleles, so the genome is a string of cGenes bits.
        /// </summary>
        private static Genome BinaryGenome(int cGenes)
        {
            Genome g = new Genome("binary");
            for (int a = 0; a < cGenes; a++)
            {
                g.Genes.Add(new Gene("bit " + a, 2));
            }
            return g;
        }

        private static List<Individual> Tagged(Genome g, int count)
        {
            List<Individual> vIndividuals = new List<Individual>();
            for (int a = 0; a < count; a++)
            {
                vIndividuals.Add(new Individual(g) { Tag = a });
            }
            return vIndividuals;
        }

        [Fact]
        public void EvolveRaisesTheAverageFitness()
        {
            Population pop = new Population(BinaryGenome(20), 100);
            IFitnessEvaluator eval = new CountOnes();
            pop.Evolve(eval);
            // AvgFitness read after a single Evolve serves as the baseline for the later
            // comparison.
            double initial = pop.PopulationSelector.AvgFitness;
            for (int a = 0; a < 30; a++)
            {
                pop.Evolve(eval);
            }
            // Calling Update makes the selector's statistics describe the current individuals
            // before they are compared.
            pop.PopulationSelector.Update(pop.Individuals, eval);

            Assert.Equal(100, pop.CurrentSize);
            // Requires an average gain of more than one set bit over 30 generations; the message
            // shows both averages if it fails.
            Assert.True(pop.PopulationSelector.AvgFitness > initial + 1, initial + " -> " + pop.PopulationSelector.AvgFitness);
        }

        [Fact]
        public void CrossoverTakesTheHeadOfOneParentAndTheTailOfTheOther()
        {
            Genome g = BinaryGenome(5);
            Individual pA = new Individual(g) { Alleles = new[] { 1, 1, 1, 1, 1 } };
            Individual pB = new Individual(g) { Alleles = new[] { 0, 0, 0, 0, 0 } };

            // With a cut point of 2, the first two alleles come from pA and the last three from
            // pB; a cut of 6 exceeds the five genes and must throw.
            Assert.Equal(new[] { 1, 1, 0, 0, 0 }, new Individual(pA, pB, 2).Alleles);
            Assert.Throws<ArgumentException>(() => new Individual(pA, pB, 6));
        }

        [Fact]
        public void AllelesOfTheWrongLengthAreRefused()
        {
            Individual i = new Individual(BinaryGenome(5));

            // Four alleles for a five-gene genome must be rejected.
            Assert.Throws<ArgumentException>(() => i.Alleles = new int[4]);
        }

        [Fact]
        public void PopulationRefusesInvalidSettings()
        {
            Population pop = new Population(BinaryGenome(3), 10);

            // Each invalid value must throw ArgumentException: a size of 1, probabilities of 1.5
            // and -0.1, and a null selector.
            Assert.Throws<ArgumentException>(() => pop.Size = 1);
            Assert.Throws<ArgumentException>(() => pop.MutationProbabiliy = 1.5);
            Assert.Throws<ArgumentException>(() => pop.CrossoverProbability = -0.1);
            Assert.Throws<ArgumentException>(() => pop.PopulationSelector = null);
        }

        [Fact]
        public void RouletteSelectsOnlyAfterUpdateAndNeverAnIndexWithNoShare()
        {
            RouletteSelector selector = new RouletteSelector();
            // Assert.Throws matches the exact type, so Select before any Update must throw plain
            // Exception and not a subclass.
            Assert.Throws<Exception>(() => selector.Select());

            selector.Update(Tagged(BinaryGenome(3), 4), new ScoreByTag(0, 1, 0, 3));
            for (int a = 0; a < 1000; a++)
            {
                // Only indices 1 and 3 score above zero, so with shares of 1/4 and 3/4 no other
                // index may appear in 1000 draws.
                Assert.Contains(selector.Select(), new[] { 1, 3 });
            }

            // All scores zero: every index gets an equal share, not only the last one.
            selector.Update(Tagged(BinaryGenome(3), 4), new ScoreByTag(0, 0, 0, 0));
            HashSet<int> vChosen = new HashSet<int>();
            for (int a = 0; a < 1000; a++)
            {
                vChosen.Add(selector.Select());
            }
            // With four equal shares, 1000 draws are all but certain to hit every index.
            Assert.Equal(4, vChosen.Count);
        }

        [Theory]
        [InlineData(new double[] { 1, 3, 2 }, 3, 1, 2)]
        [InlineData(new double[] { -5, -2, -3.5 }, -2, -5, -3.5)]
        public void UpdateReportsMaxMinAndAverage(double[] scores, double max, double min, double avg)
        {
            RouletteSelector selector = new RouletteSelector();
            selector.Update(Tagged(BinaryGenome(3), scores.Length), new ScoreByTag(scores));

            Assert.Equal(max, selector.MaxFitness);
            Assert.Equal(min, selector.MinFitness);
            // The average is compared to 9 decimal places to allow for rounding; in the negative
            // case, (-5 - 2 - 3.5) / 3 = -3.5.
            Assert.Equal(avg, selector.AvgFitness, 9);
        }
    }
}
