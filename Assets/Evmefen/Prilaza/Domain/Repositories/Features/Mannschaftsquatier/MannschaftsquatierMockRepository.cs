/*
 * Answers squad-size questions from the Mannschaftsquartier building record in the data package.
 * The squad limit is the first GebaeudeStufeKaderlimit entry. The exceed check adds a proposed
 * number of players to the current player count. Position minimums are summed over every position
 * that normalizes to the same value. SetCache does nothing, so each call reads the data package
 * again.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Extensions;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories.Features.Mannschaftsquatier {
    public class MannschaftsquatierMockRepository : IMannschaftsquatierRepository {
        private IDataPackageRepository DataPackageRepo { get { return IoC.Get<IDataPackageRepository>(); } }

        public void SetCache() {
        }

        // ---------------------- PUBLIC METHODS

        public int GetKaderlimit() {
            var mannschaftsquartier = IoC.Get<IDataPackageRepository>().GetMannschaftsquartierGebaeude();
            // Only index 0 is read, so the result is the same whatever the building's level; an
            // empty array would throw here.
            return mannschaftsquartier.GebaeudeStufeKaderlimit[0];
        }

        public bool IsExceedingKaderlimit(int value) {
            // Resolved through the container rather than this instance, so the registered
            // IMannschaftsquatierRepository supplies the limit. Example: limit 25, squad 24, value
            // 1 gives 25 > 25, false; value 2 gives true.
            int maxKader = IoC.Get<IMannschaftsquatierRepository>().GetKaderlimit();
            int kaderSize = IoC.Get<IFussballspielerRepository>().GetAll().Count;
            int newSize = kaderSize + value;
            return newSize > maxKader;
        }

        public int GetNormalizedPositionLimit(Fussballspielerposition position) {
            Dictionary<Fussballspielerposition, int> dictionary = DataPackageRepo.GetMannschaftsquartierGebaeude().MinimumPositionLimit;
                
            int result = 0;
            foreach (var key in dictionary.Keys) {
                // Positions whose normalized forms match all count; if none match, the result
                // stays 0.
                if (key.Normalize() != position.Normalize()) {
                    continue;
                }

                result += dictionary[key];
            }
                
            return result;
        }
    }
}
