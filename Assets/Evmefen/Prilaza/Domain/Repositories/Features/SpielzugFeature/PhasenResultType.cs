/*
 * Enum of twenty members valued 0 to 19 in declaration order, so inserting a member shifts every
 * value after it.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature
{
    public enum PhasenResultType
    {
        PassBedraengt,
        PassBedraengtFehlschlag,
        PassHartnaeckigerverteidiger,
        PassFreistehend,
        DribblingBedraengt,
        /// <summary>
        /// Ballabnahme, value 5, sits between the Dribbling members rather than at the end.
        /// </summary>
        Ballabnahme,
        DribblingHartnaeckigerverteidiger,
        BallabnahmeHartnaeckigerverteidiger,
        DribblingFreistehend,
        TorschussBedraengt,
        TorschussBedraengtFehlschlag,
        TorschussHartnaeckigerverteidiger,
        TorschussHartnaeckigerverteidigerFehlschlag,
        TorschussTorwart,
        TorschussTorwartFehlschlag,
        TorschussFreistehend,
        /// <summary>
        /// The four Fehlpass members take 16 to 19, directly after TorschussFreistehend at 15.
        /// </summary>
        Fehlpass,
        FehlpassHartnaeckigerverteidiger,
        FehlpassTorwart,
        FehlpassKeinVerteidiger
    }
}
