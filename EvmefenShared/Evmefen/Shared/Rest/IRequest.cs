/*
 * Minimal request shape: path, header dictionary and body as text.
 */
using System.Collections.Generic;

namespace Evmefen.Shared.Rest
{
    public interface IRequest
    {
        string Path { get; set; }
        Dictionary<string, string> Headers { get; set; }
        string BodyString { get; set; }
    }
}
