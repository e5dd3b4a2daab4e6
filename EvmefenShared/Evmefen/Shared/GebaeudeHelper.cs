/*
 * Builds building ids as the GebaeudeTyp name, an underscore and a number, and splits them back.
 * GetType throws for a name Enum.Parse does not know. GetId returns 0 when the second segment is
 * not a number and throws when there is no underscore.
 */
using Evmefen.Shared.Enums;
using System;

namespace Evmefen.Shared
{
    public static class GebaeudeHelper
    {

        public static GebaeudeTyp GetType(string uniqueId)
        {
            var items = uniqueId.Split('_');

            return (GebaeudeTyp)Enum.Parse(typeof(GebaeudeTyp), items[0]);
        }

        public static long GetId(string uniqueId)
        {
            var items = uniqueId.Split('_');
            long id = 0;
            if (!Int64.TryParse(items[1], out id)) return 0;

            return id;
        }

        public static string BuildUniqueId(GebaeudeTyp type, long id)
        {
            return type.ToString() + "_" + id.ToString();
        }
    }
}
