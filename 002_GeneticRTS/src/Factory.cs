/*
 * Turns genetic individuals into attacking units and scores them afterwards. CreateAttackers
 * builds one unit per individual and stores the unit's list index in that individual's Tag. The
 * evaluator from CreateNewEvaluator reads that Tag back, so it needs the list CreateAttackers
 * returned for the same population.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvolutionEngine;
using GeneticRTS.Elements;

namespace GeneticRTS
{
    public class Factory
    {
        //
        // starting points
        //
        static Point[] vEntryPoints = {
            new Point(0,0), new Point(25,0), new Point(50,0), new Point(75,0), 
            new Point(100,0), new Point(100,25), new Point(100,50), new Point(100,75), 
            new Point(100,100), new Point(75,100), new Point(50,100), new Point(25,100),
            new Point(0,100), new Point(0,75), new Point(0,50), new Point(0,25) 
        };

        /// <summary>
        /// Each start point is jittered by -8 to +7 on both axes, because rnd.Next(16) returns 0 to
        /// 15.
        /// </summary>
        static int offsetX = -8, offsetY = -8;
        static int maxX = 16, maxY = 16;
        static Point cTargetPoint = new Point(50,50);
        static double[] vRatios = { 0.5, 0.8, 1.0, 1.2, 1.5 }; // strong vs fast
        static Random rnd = new Random(DateTime.Now.Second);

        static AttackingElement CreateNewAttacker(Individual i)
        {
            // Allele 0 picks one of the 16 edge points, spaced 25 apart around the 0-100 square.
            // Point is a struct, so the jitter below changes only this copy and leaves the table
            // as it was.
            Point startpoint = vEntryPoints[i.Alleles[0]];
            startpoint.X += offsetX + rnd.Next(maxX);
            startpoint.Y += offsetY + rnd.Next(maxY);

            AttackingElement ret;
            double factor = vRatios[i.Alleles[1]];
            // Allele 2 is the Type gene: 0 builds a tank, 1 an airplane, 2 a mammoth tank.
            switch (i.Alleles[2]) {
                case 0:
                    ret = new Tank(startpoint, cTargetPoint, factor);
                    break;
                case 1:
                    ret = new Airplane(startpoint, cTargetPoint, factor);
                    break;
                case 2:
                    ret = new MammothTank(startpoint, cTargetPoint);
                    break;
                default:
                    throw new Exception("The current TYPE allele was not defined.");
            }
            return ret;
        }

        public static List<AttackingElement> CreateAttackers(Population pop)
        {
            List<AttackingElement> ret = new List<AttackingElement>(pop.Size);
            IList<Individual> members = pop.Individuals;
            for (int i = 0; i < pop.Size; i++ )
            {
                ret.Add(CreateNewAttacker(members[i]));
                // ComputeFitness finds the unit through this Tag, so element i and individual i
                // must stay in the same order.
                members[i].Tag = i;
            }
            return ret;
        }

        public static Population CreateNewPopulation(int size)
        {
            Genome g = new Genome("RTS Genome");
            // The value counts 16, 5 and 3 match vEntryPoints, vRatios and the three switch cases
            // in CreateNewAttacker, which the alleles index directly.
            g.Genes.Add(new Gene("Direction", 16));
            g.Genes.Add(new Gene("Strength/Speed", 5));
            g.Genes.Add(new Gene("Type", new string[] { "Tank", "Airplane", "MammothTank" }));
            return new Population(g, size);
        }

        private class RTSFitnessEvaluator : IFitnessEvaluator
        {
            IList<AttackingElement> pop;

            public RTSFitnessEvaluator(IList<AttackingElement> pop)
            {
                this.pop = pop;
            }

            public double ComputeFitness(Individual i)
            {
                AttackingElement elem = pop[i.Tag];
                // The score is 100 divided by the distance to the centre, with the distance
                // floored at 1, so it never exceeds 100 before doubling. Distance 25 gives 4,
                // distance 0.5 gives 100, and reaching the target doubles either one.
                double fitness = 1.0 / Math.Max(elem.DistanceFrom(cTargetPoint), 1.0) * 100.0;
                if (elem.IsTargetReached)
                {
                    fitness *= 2;
                }
                return fitness;
            }
        }

        public static IFitnessEvaluator CreateNewEvaluator(IList<AttackingElement> pop)
        {
            return new RTSFitnessEvaluator(pop);
        }
    }
}
