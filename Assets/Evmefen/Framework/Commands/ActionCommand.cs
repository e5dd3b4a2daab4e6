/*
 * Wraps a delegate as a command that runs it and reports completion to the pipeline right away.
 */
using System;

namespace Evmefen.Framework.Commands
{
    public class ActionCommand : BaseCommand
    {
        private Action action;

        /// <summary>
        /// Unlike the BaseCommand default, this constructor makes the command non-blocking.
        /// </summary>
        public ActionCommand(Action action):this(action, false)
        {

        }

        public ActionCommand(Action action, bool isBlocking)
        {
            this.action = action;
            IsBlocking = isBlocking;
        }

        public override void Execute()
        {
            action();
            // Done is reached only if the action returns normally; an exception from it propagates
            // first.
            Done();
        }
    }
}
