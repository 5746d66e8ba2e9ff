/*
 * Holds a named, ordered list of genes; each gene's position is also the position of its allele
 * index inside every Individual, so order matters.
 */
using System.Collections.Generic;

namespace EvolutionEngine
{
    public class Genome
    {
        #region Variables
        private string name;
        private List<Gene> vGenes;
        #endregion

        #region Properties
        public string Name
        {
            get { return name; }
        }
        public List<Gene> Genes
        {
            get { return vGenes; }
            set { vGenes = value; }
        }
        #endregion

        #region Constructors

        public Genome(string n)
            : this(n, null)
        {
        }

        public Genome(string n, IList<Gene> g)
        {
            name = n;
            // A null list gives an empty genome; otherwise the caller's genes are copied into a
            // new list.
            if (g != null)
            {
                vGenes = new List<Gene>(g);
            }
            else
            {
                vGenes = new List<Gene>();
            }
        }
        #endregion
    }
}
