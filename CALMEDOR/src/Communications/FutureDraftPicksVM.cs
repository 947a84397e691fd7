/*
 * Holds the per-season draft board models; the list is left null until a caller assigns it.
 */
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public class FutureDraftPicksVM
    {
        public List<FutureDraftPicksSeasonVM> DraftSeasons { get; set; }
    }
}
