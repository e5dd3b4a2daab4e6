/*
 * Converts objects of any type to JSON text and back.
 */
namespace Evmefen.Shared.Contract {
	public interface IJSONSerializer {

		T GetObject<T>(string json);

		string GetJSON<T>(T obj);
	}
}
