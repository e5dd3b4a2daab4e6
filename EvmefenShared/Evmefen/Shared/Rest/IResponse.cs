/*
 * Response shape: text body, headers, HTTP status code and the request it answers.
 */
using System.Collections.Generic;
using Evmefen.Shared.Rest;

namespace Evmefen.Shared.Rest
{
    public interface IResponse
    {
        string BodyString { get; set; }
        Dictionary<string, string> Headers { get; set; }
        int HttpCode { get; set; }
        IRequest Request { get; set; }
    }
}
