/*
 * Base for pipeline commands: new commands are allowed to execute and blocking by default, and
 * Done reports completion to the pipeline resolved from the IoC container.
 */
using Evmefen.Shared.Command;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Framework.Commands
{
    public abstract class BaseCommand : ICommand
    {
        protected BaseCommand()
        {
            IsAllowedToExecute = true;
            // Blocking is the default; ActionCommand and BackendCommand set it from their
            // constructor arguments.
            IsBlocking = true;
        }

        public bool IsAllowedToExecute { get; protected set; }
        public bool IsBlocking { get; protected set; }

        public ICommandPipeline CommandPipeline
        {
            // Resolved from the container on each access instead of being stored.
            get { return IoC.Get<ICommandPipeline>(); }
        }

        public abstract void Execute();

        public virtual void AddedToPipeline()
        {
        }

        protected void Done()
        {
            // Derived commands call this when their work ends, as ActionCommand and BackendCommand
            // do.
            CommandPipeline.CommandDone();
        }
    }
}
