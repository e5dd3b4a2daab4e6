/*
 * Builds and parses string ids made of a stage id, an underscore and a bucket index, so stage 3
 * with bucket 7 becomes "3_7". Parsing returns 0 for either part when the text does not split into
 * exactly two integers, as with "3" or "a_7".
 */
namespace Evmefen.Shared.Entities.Weltpokal
{
    public static class BucketHelper
    {
        private const string IdFormat = "{0}_{1}";
        public static string GetId(WeltpokalStufe stufe, int bucketIndex)
        {
            return GetId(stufe.StufeId, bucketIndex);
        }
        public static string GetId(int stufeId, int bucketId)
        {
            return string.Format(IdFormat, stufeId, bucketId);
        }
        public static int GetStufeId(string stufeId)
        {
            var ids = GetIds(stufeId);
            if (ids == null) return 0;
            return ids[0];
        }

        public static int GetBucketIndex(string bucketId)
        {
            var ids = GetIds(bucketId);
            if (ids == null) return 0;
            return ids[1];
        }

        /// <summary>
        /// Splits on every underscore, so an id with extra parts such as "3_7_1" is rejected; a
        /// null string throws.
        /// </summary>
        private static int[] GetIds(string bucketId)
        {
            var strings = bucketId.Split(new char[] { '_' });
            if (strings.Length != 2)
            {
                return null;
            }

            if (!int.TryParse(strings[0], out var stufeId))
            {
                return null;
            }

            if (!int.TryParse(strings[1], out var bucketIndex))
            {
                return null;
            }

            return new[] { stufeId, bucketIndex };
        }
    }
}
