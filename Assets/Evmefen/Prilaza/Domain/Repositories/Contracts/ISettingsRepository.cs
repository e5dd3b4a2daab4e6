/*
 * Contract that stores and returns a support id string and returns three further strings.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ISettingsRepository
    {
        void SetSupportId(string id);
        string GetSupportId();
        string GetSupportUrl();

        string GetPrivacyUrl();

        string GetAgbUrl();
    }
}
