/*
 * Supplies the score a selector uses to weight each individual.
 */
namespace EvolutionEngine
{
    public interface IFitnessEvaluator
    {
        double ComputeFitness(Individual i);
    }
}
