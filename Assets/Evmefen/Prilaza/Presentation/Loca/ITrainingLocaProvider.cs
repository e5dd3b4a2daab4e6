/*
 * Localized training type name, where the flag selects the default language.
 */
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.Loca
{
	public interface ITrainingLocaProvider
	{
		string GetTrainingTyp(TrainingsitemTyp typ, bool defaultLanguage);
	}
}
