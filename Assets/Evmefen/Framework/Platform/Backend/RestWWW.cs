/*
 * Sends JSON POST requests with Unity's WWW and retries failures. SendRequest forces the JSON
 * content type, chooses the server or proxy base URL and starts ExecuteBackendCall as a coroutine
 * on Bootstrap. The coroutine waits for the response and derives an HTTP code from the status
 * header. A non-200 result triggers another full SendRequest until the attempt limit; after that,
 * the callback receives the failed response.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evmefen.Prilaza.Platform.Settings;
using Evmefen.Prilaza.Presentation;
using Evmefen.Shared.Contract;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Rest;
using UnityEngine;
using Evmefen.Framework.Platform.Extensions;

namespace Evmefen.Framework.Platform.Backend
{
    public class RestWWW : IWWW
    {
        private const string ContentType = "Content-Type";
        private const string ApplicationJson = "application/json";
        private const int HttpOk = 200;
        private const int HttpError = 404;
        private const int HttpInternalServerError = 500;

        /// <summary>
        /// Attempts are counted from 1, so a request is sent at most six times and the callback
        /// runs once, after the last attempt.
        /// </summary>
        private static readonly int MaxTries = 6;

        public void SendRequest<TResult, TBody>(Request<TBody> request, Action<Response<TResult>> callback)
        {
            SendRequest(request, callback, 1);
        }

        public void SendRequest<TResult, TBody>(Request<TBody> request, Action<Response<TResult>> callback, int tries)
        {
            var body = System.Text.Encoding.UTF8.GetBytes(request.BodyString);

            // Any Content-Type the caller set is overwritten with the JSON type.
            if (!request.Headers.ContainsKey(ContentType))
            {
                request.Headers.Add(ContentType, ApplicationJson);
            }
            else
            {
                request.Headers[ContentType] = ApplicationJson;
            }

            var url = IoC.Get<IServerUrls>().GetServerUrl();
            try
            {
                // Attempts 1 to 3 use the server URL and attempts 4 to 6 the proxy; without IPv4
                // support every attempt uses the proxy. If the check throws, the server URL is
                // kept.
                if (tries > 3 || !System.Net.Sockets.Socket.SupportsIPv4)
                {
                    url = IoC.Get<IServerUrls>().GetProxyUrl();
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("IPv4 Check: Exception was trown but ignored " + ex.Message);
            }

            var www = new WWW(url + request.Path, body, request.Headers);

            // The coroutine runs on the Bootstrap singleton, so that instance must exist when a
            // request is sent.
            SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(ExecuteBackendCall(www, request, callback, tries, DateTime.Now));
        }

        protected virtual IEnumerator ExecuteBackendCall<TResult, TBody>(WWW www, Request<TBody> request, Action<Response<TResult>> callback, int tries, DateTime requestStarted)
        {
            yield return www;
            Debug.Log("WWW (" + tries + "): " + request.Path + " Body: " + request.BodyString + " Request total seconds (" + (DateTime.Now - requestStarted).TotalSeconds + ")");

            var response = new Response<TResult>();

            if (www.isDone && string.IsNullOrEmpty(www.error))
            {
                response.Request = request;
                // 200 is assumed unless a status header says otherwise.
                response.HttpCode = HttpOk;

                foreach (var entry in www.responseHeaders)
                {
                    if (entry.Key.ToLower() == "status")
                    {
                        var status = entry.Value.Split(' ');
                        var code = HttpInternalServerError;
                        // A header such as "HTTP/1.1 404 Not Found" splits into parts whose
                        // second, "404", becomes the code; a short or non-numeric value becomes
                        // 500.
                        if (status.Length >= 2 && int.TryParse(status[1], out code))
                        {
                            response.HttpCode = code;
                        }
                        else
                        {
                            response.HttpCode = HttpInternalServerError;
                        }
                    }

                    response.Headers.Add(entry.Key, entry.Value);
                }
                response.BodyString = System.Text.Encoding.UTF8.GetString(www.bytes);
            }
            else
            {
                response.Request = request;
                // Any transport error is reported as 404, whatever its cause.
                response.HttpCode = HttpError;
            }

            if ((response.HttpCode != HttpOk))
            {
                response.BodyString = string.Empty;
                response.Body = default(TResult);
                this.LogWarn(www.error);
                // A retry returns without calling the callback; only the final attempt, or a 200,
                // reaches it.
                if (tries < MaxTries)
                {
                    SendRequest(request, callback, tries + 1);
                    yield break;
                }
                
            }

            callback(response);
        }
    }
}
