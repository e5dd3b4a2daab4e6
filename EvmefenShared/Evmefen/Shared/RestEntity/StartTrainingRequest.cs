/*
 * Request body to start a training in one slot of a building, with the training item by id and the
 * guids of the football players taking part.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class StartTrainingRequest
    {
        [DataMember]
        public long GebaeudeInstanceId { get; set; }

        [DataMember]
        public int SlotIndex { get; set; }

        [DataMember]
        public long TrainingsitemId { get; set; }

        [DataMember]
        public List<Guid> Fussballspieler { get; set; }
    }
}
