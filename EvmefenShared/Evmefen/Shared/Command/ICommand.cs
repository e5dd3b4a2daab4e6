/*
 * Contract for a unit of work queued and run by ICommandPipeline.
 */
namespace Evmefen.Shared.Command {

    public interface ICommand {
        bool IsAllowedToExecute { get; }
        bool IsBlocking { get; }

        void Execute();
        void AddedToPipeline();
    }
}
