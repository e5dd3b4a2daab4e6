/*
 * Runs backend calls as pipeline commands. Execute passes the parameter and a response handler to
 * the backend delegate. The handler calls the result callback only for a non-null body with HTTP
 * 200 that passes the optional error check. Every response, successful or not, ends with Done so
 * the pipeline can continue. The one-parameter variant works the same way without a parameter or
 * error check.
 */
using System;
using Assets.Evmefen.Framework.Network.Commands;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Rest;

namespace Evmefen.Framework.Commands
{
    public class BackendCommand<TParameter, TReturn> : BaseCommand, IBackendEventCommand
    {
        private const int HttpOk = 200;
        /// <summary>
        /// When true, AddedToPipeline calls the callback with
        /// defaultValueOnExecuteCallbackImmediatly, and the real response no longer reaches the
        /// callback.
        /// </summary>
        protected bool executeCallbackImmediatly;

        public Action<TParameter, Action<Response<TReturn>>> BackendCall { get; set; }
        public Action<TReturn> Callback { get; set; }

        public TParameter Id { get; set; }

        /// <summary>
        /// Optional check; returning true for a body suppresses the callback even though the call
        /// returned 200.
        /// </summary>
        public Func<TReturn, bool> HasError;
        protected TReturn defaultValueOnExecuteCallbackImmediatly;

        public BackendCommand(TParameter id, Action<TParameter, Action<Response<TReturn>>> backendCall,
            Action<TReturn> callback) : this(id, backendCall, callback, false)
        {
        }

        /// <summary>
        /// Supplies a no-op callback so the response handler always has a delegate to call.
        /// </summary>
        public BackendCommand(TParameter id, Action<TParameter, Action<Response<TReturn>>> backendCall)
            : this(id, backendCall, val => { })
        {
        }

        public BackendCommand(TParameter id, Action<TParameter, Action<Response<TReturn>>> backendCall,
            Action<TReturn> callback, bool isBlocking)
        {
            Id = id;
            BackendCall = backendCall;
            Callback = callback;
            IsBlocking = isBlocking;
        }

        public BackendCommand(TParameter id, Action<TParameter, Action<Response<TReturn>>> backendCall,
            Action<TReturn> callback, Func<TReturn, bool> hasError, bool isBlocking) : this(id, backendCall, callback, isBlocking)
        {
            HasError = hasError;
        }

        public BackendCommand(TParameter id, Action<TParameter, Action<Response<TReturn>>> backendCall, bool isBlocking)
            : this(id, backendCall, val => { }, isBlocking)
        {
        }

        public virtual BackendEvent BackendEvent
        {
            get { return BackendEvent.None; }
        }

        public override void Execute()
        {
            BackendCall(Id, CallbackResponse);
        }

        public override void AddedToPipeline()
        {
            if (executeCallbackImmediatly && Callback != null)
            {
                Callback(defaultValueOnExecuteCallbackImmediatly);
            }

        }

        private void CallbackResponse(Response<TReturn> response)
        {
            // Failed calls, non-200 codes and null bodies skip the callback; for example, a 404
            // response calls only Done.
            if (response.Body != null && response.HttpCode == HttpOk)
            {
                bool hasError = HasError != null && HasError(response.Body);
                if (!hasError && !executeCallbackImmediatly && Callback != null)
                {
                    Callback(response.Body);
                }
            }

            // Done runs for every response, so a failed call still lets the pipeline go on.
            Done();
        }
    }

    public class BackendCommand<TReturn> : BaseCommand, IBackendEventCommand
    {
        private const int HttpOk = 200;
        private readonly Action<Action<Response<TReturn>>> backendCall;
        private readonly Action<TReturn> callback;

        public BackendCommand(Action<Action<Response<TReturn>>> backendCall,
            Action<TReturn> callback) : this(backendCall, callback, false)
        {
        }

        public BackendCommand(Action<Action<Response<TReturn>>> backendCall,
            Action<TReturn> callback, bool isBlocking)
        {
            this.backendCall = backendCall;
            this.callback = callback;
            IsBlocking = isBlocking;
        }

        public virtual BackendEvent BackendEvent
        {
            get { return BackendEvent.None; }
        }

        public override void Execute()
        {
            backendCall(Callback);
        }

        private void Callback(Response<TReturn> resp)
        {
            // A null callback is allowed here; the command still completes through Done.
            if (resp.Body != null && resp.HttpCode == HttpOk && callback != null)
            {
                callback(resp.Body);
            }
            Done();
        }
    }
}
