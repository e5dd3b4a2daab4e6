/*
 * Yields the object instance an inversion-of-control binding provides.
 */
namespace Evmefen.Shared.InversionOfControl.BindingTypes
{
	public interface IIoCBinding
	{
		object GetInstance();
	}
	
}
