/*
 * Evolves eight-letter words towards the target and prints the best and mean score of each
 * generation. The genome holds one gene per target letter, each built with the alphabet's length.
 * A population of 200 with a mutation probability of 0.01 is evolved 40 times, and the
 * MatchingLetters evaluator scores it each time.
 */
using System;
using EvolutionEngine;

namespace Example
{
    /// <summary>
    /// Evolves words of eight letters towards "EVOLVING": each individual scores one point per
    /// letter in its right place.
    /// </summary>
    public class Program
    {
        private const string target = "EVOLVING";
        private const string letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        private class MatchingLetters : IFitnessEvaluator
        {
            public double ComputeFitness(Individual i)
            {
                int matches = 0;
                for (int a = 0; a < target.Length; a++)
                {
                    // Each allele is read as an index into letters, so an allele of 4 reads 'E'
                    // and matches target[0].
                    if (letters[i.Alleles[a]] == target[a])
                        matches++;
                }
                // A score runs from 0 to 8, and 8 means the whole word is spelled.
                return matches;
            }
        }

        public static void Main(string[] args)
        {
            Genome genome = new Genome("Word");
            for (int a = 0; a < target.Length; a++)
            {
                genome.Genes.Add(new Gene("Letter " + a, letters.Length));
            }

            Population population = new Population(genome, 200);
            population.MutationProbabiliy = 0.01;
            IFitnessEvaluator evaluator = new MatchingLetters();
            for (int generation = 1; generation <= 40; generation++)
            {
                population.Evolve(evaluator);
                Console.WriteLine("Generation {0}: max fitness {1}, average fitness {2:F2}", generation,
                    population.PopulationSelector.MaxFitness, population.PopulationSelector.AvgFitness);
            }
        }
    }
}
