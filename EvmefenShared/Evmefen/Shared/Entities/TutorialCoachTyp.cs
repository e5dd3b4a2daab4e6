namespace Evmefen.Shared.Entities
{
	/// <summary>
	/// Benennung KloppRight013Erholungstrainer wurde fast von klopp für die Erholungstrainings helfer asset übernommen
	/// Benennung KloppRight541Fitnesstrainer wurde fast von klopp für die Fitnesstrainings helfer asset übernommen
	/// 
	/// 013 Geste auf einen Zeigen
	/// 541 Mit einer Hand Bewegung was anschauen lassen
	/// 059 Daumen zur seite Hoch
	/// 107 Daumen zur oben
	/// 247 Mit einer hand wischende Bewegungen (Swipe)
	/// 388 Victory Zeichen
	/// 391 2 Victory Zeichen
	/// 471 Klappergeste
	/// 306 Smartphone
	/// 373 PointTofRONT
	/// 523 Suchen Fernglas
	/// 243 Taktik-Taktiktafel
	/// 333 Thumb gaming
	/// 177 Happy sitting
	/// </summary>
	public enum TutorialCoachTyp
	{
		Haupttrainer, //Hauptsächlich für spielberichte und eventuell für wenn man unterstützung bekommen
		Erholungstrainer, //Hauptsächlich für erholungscamp
		Personalcoach, //PersonalCoach
		Fitnesstrainer, //Fitnesstrainer
		KloppGrumpy, //Klopp Standard grumpy
		KloppRight013Erholungstrainer,
		KloppRight541Fitnesstrainer,
		KloppLeft059ThumbUpSide,
		KloppLeft107ThumbUpFront,
        /// <summary>
        /// Inserting above here shifts the implicit values up to 15. This member is 9; add new
        /// members at the end instead.
        /// </summary>
        KloppRight107ThumbUpFront,
		KloppLeft388Victory,
		KloppRight391Victory,
		KloppLeft471Klapp,
		KloppRight471Klapp,
		KloppLeft306Phone,
		KloppRight306Phone,
        /// <summary>
        /// The explicit numbers pin stored values. 16 and 19 stay unused, and the members after 20
        /// continue at 21 to 24.
        /// </summary>
        KloppLeft373PointToFront = 17, //DEPRICATED!!!
        KloppRight373PointToFront = 18, //DEPRICATED!!!
        KloppLeft243Tactic = 20, //DEPRICATED!!!
		KloppLeft333Gaming,
		KloppRight333Gaming,
		KloppLeft177Happy,
		KloppRight177Happy
	}
}
