using System;
using System.Collections.Generic;
using System.Linq;

namespace Evmefen.Shared.Command {

    /// <summary>
    /// Runs the added commands in the order they were added, one after the other: the next command starts when the running one
    /// calls <see cref="CommandDone"/>. A command that is not allowed to execute yet waits at the head of the pipeline until
    /// <see cref="Process"/> finds it allowed.
    /// </summary>
    public class CommandPipeline : ICommandPipeline {
        private readonly Queue<ICommand> commands = new Queue<ICommand>();
        private ICommand currentCommand;
        private bool isBusy;
        /// <summary>
        /// Counts running commands dropped by Clear. Their later CommandDone calls are swallowed,
        /// so they do not end a command started after Clear.
        /// </summary>
        private int clearedRunningCommands;

        public event Action<ICommand> CommandAdded;
        public event Action<ICommand> CommandIsDone;

        /// <summary>
        /// True while a blocking command runs or waits in the pipeline.
        /// </summary>
        public event Action<bool> BusyChanged;

        public bool CancelCommandByWaitTime { get; set; }

        public void Add(ICommand command) {
            commands.Enqueue(command);
            command.AddedToPipeline();

            if (CommandAdded != null) {
                CommandAdded(command);
            }

            // Busy is updated before the command starts, so a blocking command is reported before
            // it runs.
            UpdateBusy();
            ExecuteNext();
        }

        /// <summary>
        /// Throws away all commands which wait in the pipeline and forgets the running one.
        /// </summary>
        public void Clear() {
            commands.Clear();
            if (currentCommand != null) {
                clearedRunningCommands++;
            }
            currentCommand = null;
            UpdateBusy();
        }

        /// <summary>
        /// Called by the running command when it has finished; starts the next command.
        /// </summary>
        public void CommandDone() {
            if (clearedRunningCommands > 0) {
                clearedRunningCommands--;
                return;
            }

            var command = currentCommand;
            currentCommand = null;

            if (command != null && CommandIsDone != null) {
                CommandIsDone(command);
            }

            UpdateBusy();
            ExecuteNext();
        }

        /// <summary>
        /// Called every frame with the milliseconds since the last call: starts the waiting command once it is allowed to execute.
        /// </summary>
        public void Process(int elapsedTime) {
            ExecuteNext();
        }

        private void ExecuteNext() {
            // Commands run strictly in order: a head command that is not allowed yet also holds
            // back every command behind it.
            if (currentCommand != null || commands.Count == 0 || !commands.Peek().IsAllowedToExecute) {
                return;
            }

            currentCommand = commands.Dequeue();
            // Set before Execute, so an Add or CommandDone made from inside Execute sees a running
            // command.
            currentCommand.Execute();
        }

        private void UpdateBusy() {
            var busy = (currentCommand != null && currentCommand.IsBlocking) || commands.Any(x => x.IsBlocking);
            if (busy == isBusy) {
                return;
            }

            isBusy = busy;
            if (BusyChanged != null) {
                BusyChanged(busy);
            }
        }
    }
}
