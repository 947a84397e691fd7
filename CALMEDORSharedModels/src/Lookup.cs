using System;

namespace CALMEDOR.Shared.Models
{
    // Represents a lookup item to use for comboboxes / pickers
    public class Lookup
    {
        // Unique key
        public int LookupID { get; set; }

        // Type of the lookup
        public int Type { get; set; }

        // Label for the lookup for the display name in the lookup combobox
        public string Name { get; set; }

        // Field to get the associated code for the selection
        public string ShortName { get; set; }

        // Field that could be used in cascade lookups to get the associated code for the parent in the cascade relationship
        public string ParentShortName { get; set; }

        // Controls if the item shows up in the combobox etc.
        public bool Valid { get; set; }

        // Default constructor
        public Lookup()
        {

        }

        // Constructor that lets you set the name and shortname for things based simply on existing string values
        public Lookup(string name, string shortName)
        {
            // Numeric fields stay at zero and Valid stays false with this overload.
            Name = name;
            ShortName = shortName;
        }

        // Constructor that marries the setup to the columns as they appear in the MySQL Lookup table
        public Lookup(int lookupID, int type, string name, string shortName, string parentShortName, bool valid)
        {
            // Parameters follow the column order of the lookup table, so positional calls must
            // keep this order.
            LookupID = lookupID;
            Type = type;
            Name = name;
            ShortName = shortName;
            ParentShortName = parentShortName;
            Valid = valid;
        }

        // Constructor where you only need a few pieces
        public Lookup(int lookupID, string name)
        {
            // Valid stays false here, so any filter on Valid hides these items unless it is set
            // later.
            LookupID = lookupID;
            Name = name;
        }

    }
}
