/*
 * Builds a Tank from position and target, passing 1.0 as the third argument.
 */
using System;
using System.Windows;

namespace GeneticRTS.Elements
{
    public partial class Tank : AttackingElement
    {
        public Tank(Point position, Point target)
            :
            this(position, target, 1.0) { }
    }
}
