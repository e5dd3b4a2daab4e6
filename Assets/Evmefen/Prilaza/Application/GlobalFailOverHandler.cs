using System;
using Evmefen.Shared.FailOver;
using Evmefen.Shared.Rest;

namespace Evmefen.Prilaza.Application
{
    /// <summary>
    /// Last handler of the fail over chain: reports a failed request to the bootstrap workflow.
    /// </summary>
    public class GlobalFailOverHandler : FailOverHandler
    {
        private readonly Action onHttpError;

        public GlobalFailOverHandler(Action onHttpError)
        {
            this.onHttpError = onHttpError;
        }

        public override bool Execute(IResponse response)
        {
            // Runs the callback for every response and always returns true. A null callback throws
            // NullReferenceException.
            this.onHttpError();
            return true;
        }
    }
}
