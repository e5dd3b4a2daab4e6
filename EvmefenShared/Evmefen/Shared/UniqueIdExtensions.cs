namespace Evmefen.Shared
{
    public static class UniqueIdExtensions
    {
        /// <summary>
        /// The id of an item that its unique id (e.g. "Spielerfaehigkeit_12") names.
        /// </summary>
        public static long GetId(this string uniqueId)
        {
            return ItemHelper.GetId(uniqueId);
        }
    }
}
