/*
 * Pairs two parameterless calls that switch a presentation off and on.
 */
namespace Evmefen.Framework.Application
{
	public interface IPresentationActivatable 
	{
		void DeactivatePresentation();
		void ActivatePresentation();
	}
}
