/*
 * ClubnameChanged, valued 0, is separate from the SetClubnameResult member of the same name.
 */
namespace Evmefen.Prilaza.Network.Commands
{
    public enum ClubnameRepositoryEvents
    {
        ClubnameChanged
    }
}
