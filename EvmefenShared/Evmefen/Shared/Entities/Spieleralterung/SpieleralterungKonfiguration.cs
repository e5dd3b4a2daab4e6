using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Spieleralterung
{
    /// <summary>
    /// Config for the Alterung of Spieler.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SpieleralterungKonfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpieleralterungKonfiguration"/> class.
        /// </summary>
        public SpieleralterungKonfiguration()
        {
        }

        /// <summary>
        /// Gets or sets the alterungs intervall.
        /// </summary>
        /// <value>
        /// The alterungs intervall.
        /// </value>
        [DataMember]
        public EntityTimeSpan AlterungsIntervall { get; set; }

        /// <summary>
        /// Gets or sets the time when there isn't any new aging request
        /// </summary>
        /// <value>
        /// The alterungs stop time.
        /// </value>
        [DataMember]
        public EntityTimeSpan AlterungsStopTime { get; set; }

        /// <summary>
        /// Determines whether this instance has error.
        /// </summary>
        /// <returns></returns>
        public string HasError()
        {
            // The null check comes first so the ToTimeSpan calls below cannot throw. Both spans
            // are required.
            if (AlterungsIntervall == null || AlterungsStopTime == null)
            {
                return "SpieleralterungKonfiguration AlterungsIntervall oder AlterungsStopTime ist nicht definiert";
            }
            // A zero-length interval is rejected, as is a zero stop time below. The checks run in
            // order and the first failure is the one returned.
            if (AlterungsIntervall?.ToTimeSpan().Ticks == 0)
            {
                return "SpieleralterungKonfiguration bitte Zeitspanne für AlterungsIntervall angeben";
            }
            if (AlterungsStopTime?.ToTimeSpan().Ticks == 0)
            {
                return "SpieleralterungKonfiguration bitte Zeitspanne für AlterungsStopTime angeben";
            }
            return string.Empty;
        }
    }
}
