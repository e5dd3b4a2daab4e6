/*
 * Returns fixed support, privacy and terms links and holds a support id for the session.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class SettingsRepository : ISettingsRepository
    {
        /// <summary>
        /// Static, so an id set through one instance is seen by all of them; it stays null until
        /// SetSupportId runs.
        /// </summary>
        private static string supportId;
        private const string SupportUrl = "http://www.gamehelp.example/support/";
        private const string PrivacyUrl = "http://www.gamehelp.example/privacy/";
        private const string AgbUrl     = "http://www.gamehelp.example/terms/";

        public SettingsRepository()
        {
        }

        public void SetSupportId(string id)
        {
            supportId = id;
        }

        public string GetSupportId()
        {
            return supportId;
        }

        public string GetSupportUrl()
        {
            return SupportUrl;
        }

        public string GetPrivacyUrl()
        {
            return PrivacyUrl;
        }

        public string GetAgbUrl()
        {
            return AgbUrl;
        }
    }
}
