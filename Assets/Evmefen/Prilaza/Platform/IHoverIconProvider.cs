/*
 * Returns a HoverIconWrapper for a string id and a state of any enum type.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Platform
{
    public interface IHoverIconProvider
    {
        HoverIconWrapper GetHoverIconWrapper(Enum state, string uniqueId);
    }
}
