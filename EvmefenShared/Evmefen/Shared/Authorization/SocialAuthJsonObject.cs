/*
 * Plain public-field copy of SocialAuth's data, shaped for JSON serialization; Timestamp is an
 * unsigned 64-bit value.
 */
using System;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Authorization
{
	[Serializable]
	public class SocialAuthJsonObject
	{
		public SocialType Type;
		public string PlayerId;
		public string BundleId;
        public string PublicKeyUrl;
        public string Signature;
        public string Salt;
        public UInt64 Timestamp;
	}
}
