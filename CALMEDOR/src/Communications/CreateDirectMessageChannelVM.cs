/*
 * Holds a list of league members, created empty by the constructor so callers can add to it
 * without a null check.
 */
using CALMEDOR.Communications;
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public class CreateDirectMessageChannelVM
    {
        public List<ChatLeagueMember> LeagueMembers { get; set; }

        public CreateDirectMessageChannelVM() 
        {
            LeagueMembers = new List<ChatLeagueMember>();
        }
    }
}
