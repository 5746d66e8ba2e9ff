/*
 * Describes one gene as a name plus a fixed list of allele labels, copied on construction so later
 * changes to the caller's array are not seen; the Count of the read-only Alleles view is the range
 * Individual draws allele indices from.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EvolutionEngine
{
    public class Gene 
    {
        #region Variables
        private string name;
        private string[] vAlleles;
        #endregion

        #region Properties
        public string Name
        {
            get { return name; }
        }
        public ReadOnlyCollection<string> Alleles
        {
            get { return new ReadOnlyCollection<string>(vAlleles); }
        }
        #endregion

        #region Constructors
        public Gene(string n, string[] all)
        {
            name = n;
            vAlleles = new string[all.Length];
            all.CopyTo(vAlleles, 0);
        }

        public Gene(string n, int numAlleles)
        {
            name = n;
            vAlleles = new string[numAlleles];
            // Labels are the indices themselves, so three alleles become "0", "1" and "2".
            for (int a = 0; a < numAlleles; a++)
            {
                vAlleles[a] = a.ToString();
            }
        }
        #endregion
        
    }
}
