using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;

namespace Evmefen.Shared.Entities.Nachwuchsspieler
{
    /// <summary>
    /// Configuration for generating the avatars of the fussballspieler.
    /// </summary>
    [DataContract]
    public class FussballspielerAvatarGenerierung : IErrorHandling
    {
        /// <summary>
        /// There is nothing to validate yet, so this always reports no error.
        /// </summary>
        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            return string.Empty;
        }
    }
}
