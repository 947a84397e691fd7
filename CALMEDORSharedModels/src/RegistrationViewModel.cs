/*
 * Holds the lookup lists used for registration. The constructor starts each list empty, so callers
 * can add items or bind without checking for null.
 */
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    public class RegistrationViewModel
    {
        public List<Lookup> States { get; set; }
        public List<Lookup> Countries { get; set; }
        public List<Lookup> HowDidYouHearAboutUsOptions { get; set; }

        public RegistrationViewModel()
        {
            this.States = new List<Lookup>();
            this.Countries = new List<Lookup>();
            this.HowDidYouHearAboutUsOptions = new List<Lookup>();
        }
    }
}
