/*
 * Declares the minimal workflow contract: a single parameterless Init call.
 */
namespace Evmefen.Framework.Application
{
	public interface IBaseWorkflow
	{
		void Init();
	}
}
