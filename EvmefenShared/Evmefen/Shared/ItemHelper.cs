/*
 * Builds item ids as the EntityType name, an underscore and a number, and splits them back.
 * GetItemType throws for a name Enum.Parse does not know. GetId returns 0 when the second segment
 * is not a number and throws when there is no underscore.
 */
using Evmefen.Shared.Enums;
using System;

namespace Evmefen.Shared
{
    public static class ItemHelper
    {

        public static EntityType GetItemType(string uniqueId)
        {
            var items = uniqueId.Split('_');

            return (EntityType)Enum.Parse(typeof(EntityType), items[0]);
        }

        public static long GetId(string uniqueId)
        {
            var items = uniqueId.Split('_');
            long id = 0;
            if (!Int64.TryParse(items[1], out id)) return 0;

            return id;
        }

        public static string BuildUniqueId(EntityType type, long id)
        {
            return type.ToString() + "_" + id.ToString();
        }
    }
}
