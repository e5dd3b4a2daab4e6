/*
 * Queue of ICommand objects advanced by Process with an elapsed time; events report added and
 * finished commands and busy-state changes.
 */
using System;

namespace Evmefen.Shared.Command {
    public interface ICommandPipeline {
        event Action<ICommand> CommandAdded;
        event Action<ICommand> CommandIsDone;
        event Action<bool> BusyChanged;

        bool CancelCommandByWaitTime { get; set; }

        void Add(ICommand command);
        void Clear();
        void CommandDone();
        void Process(int elapsedTime);
    }

}
