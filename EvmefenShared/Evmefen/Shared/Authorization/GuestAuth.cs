/*
 * Holds a device identifier for guest login and converts it to and from GuestAuthJsonObject, whose
 * DeviceID field carries the same value.
 */
using System;

namespace Evmefen.Shared.Authorization {

    [Serializable]
    public class GuestAuth {

        public GuestAuth() {
        }

        public GuestAuth(string deviceId) {
            DeviceId = deviceId;
        }

        public GuestAuth(GuestAuthJsonObject jsonObject) {
            DeviceId = jsonObject.DeviceID;
        }

        public string DeviceId { get; set; }

        public GuestAuthJsonObject GetJsonObject() {
            var result = new GuestAuthJsonObject();
            result.DeviceID = DeviceId;
            return result;
        }

        public override string ToString() {
            // CheckString prints null or empty identifiers as the literal text null, so both cases
            // read alike in logs.
            return string.Format("{{DeciveID: {0}}}", CheckString(DeviceId));
        }

        private string CheckString(string input) {
            return string.IsNullOrEmpty(input) ? "null" : input;
        }
    }
}
