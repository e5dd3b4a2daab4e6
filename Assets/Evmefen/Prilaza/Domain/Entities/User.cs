/*
 * A user identified by a Guid, which stays settable after construction.
 */
using System;

namespace Evmefen.Prilaza.Domain.Entities
{
    public class User
    {
        public User(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; set; }
    }
}
