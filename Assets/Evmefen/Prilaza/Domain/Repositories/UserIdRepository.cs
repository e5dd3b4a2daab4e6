/*
 * Keeps the user in a static cache and mirrors it to player prefs. UpdateUserId creates or updates
 * the cached user and writes it out, and GetId loads from player prefs only while nothing is
 * cached.
 */
using System;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Framework.Platform;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class UserIdRepository : IUserIdRepository
    {
        /// <summary>
        /// Static, so every repository instance reads and writes the same cached user.
        /// </summary>
        private static readonly Cache<User> User = new Cache<User>();

        public UserIdRepository()
        {
        }

        public void UpdateUserId(Guid userId)
        {
            User user = User.Data;
            if (user == null)
            {
                User.Data = user = new User(userId);
            }

            user.Id = userId;

            // now also In Player Prefs
            IoC.Get<IPritatorPlayerPrefs>().SetUser(User.Data);
        }

        public Guid GetId()
        {
            if (User.Data == null)
            {
                User.Data = IoC.Get<IPritatorPlayerPrefs>().GetUser();
            }

            return User.Data.Id;
        }
    }
}
