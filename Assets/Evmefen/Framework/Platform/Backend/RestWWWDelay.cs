/*
 * Subclass of the REST client that can hold each response back by a random delay before the normal
 * handling runs, switched on through a static flag.
 */
using System;
using System.Collections;
using Evmefen.Shared.Rest;
using UnityEngine;

namespace Evmefen.Framework.Platform.Backend
{
    public class RestWWWDelay : RestWWW
    {
        public static bool ActivateDelay { get; set; }

        protected override IEnumerator ExecuteBackendCall<TResult, TBody>(WWW www, Request<TBody> request, Action<Response<TResult>> callback, int tries, DateTime requestStarted)
        {
            if (ActivateDelay)
            {
                // Unity's integer Random.Range excludes the upper bound, so the wait is 10 to 19
                // whole seconds. The request itself is already under way; only the handling of its
                // response is held back.
                yield return new WaitForSeconds(UnityEngine.Random.Range(10, 20));
            }
            
            // Yielding the base enumerator runs the normal response handling as a nested
            // coroutine.
            yield return base.ExecuteBackendCall(www, request, callback, tries, requestStarted);

        }

    }

}
