/*
 * Pairs a login type with its login error, both set at construction and writable afterwards.
 */
using Evmefen.Shared.Authorization;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class LoginEventsPayload
	{
		public LoginEventsPayload (LoginType type, LoginError error)
		{
			Type = type;
			Error = error;
		}

		public LoginType Type { set; get; }
		public LoginError Error { set; get; }
	}
}
