/*
 * Carries the lookup lists that a registration form chooses from.
 */
using System.Collections.Generic;
using System.Linq;

namespace CALMEDOR.Communications
{
    public class RegistrationViewModel
    {
        public List<Lookup> States { get; set; }

        public List<Lookup> Countries { get; set; }

        public List<Lookup> HowDidYouHearAboutUsOptions { get; set; }

        /// <summary>
        /// Starts every list empty rather than null, so callers can add items or bind at once.
        /// </summary>
        public RegistrationViewModel()
        {
            States = new List<Lookup>();
            Countries = new List<Lookup>();
            HowDidYouHearAboutUsOptions = new List<Lookup>();
        }
    }
}
