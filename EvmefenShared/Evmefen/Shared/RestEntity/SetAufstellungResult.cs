/*
 * Answer to a line-up change that tells only whether it succeeded.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class SetAufstellungResult
    {
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
