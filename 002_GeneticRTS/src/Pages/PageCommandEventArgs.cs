/*
 * Carries a page command as a read-only pair, a PageCommandType and a string. MainWindow acts on
 * the string only for OK commands, such as "mainmenu" or "start".
 */
using System;

namespace GeneticRTS.Pages
{
    public class PageCommandEventArgs : EventArgs
    {
        private PageCommandType type;
        private string command;

        public PageCommandEventArgs(PageCommandType type, string comm)
        {
            this.type = type;
            this.command = comm;
        }

        public PageCommandType Type
        {
            get
            {
                return type;
            }
        }

        public string Command
        {
            get
            {
                return command;
            }
        }
    }
}
