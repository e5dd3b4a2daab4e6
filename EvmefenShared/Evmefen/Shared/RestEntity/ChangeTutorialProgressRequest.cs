/*
 * Request body reporting a tutorial chapter by id, with one string holding either the team name or
 * the support id.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class ChangeTutorialProgressRequest
    {
        [DataMember]
        public int KapitelId { get; set; }

        [DataMember]
        public string TeamnameOrSupportId { get; set; }
    }
}
