/*
 * General record pairing an ID and type with a name, short name, parent short name and validity
 * flag; its four constructors fill different subsets.
 */
namespace CALMEDOR.Communications
{
    public class Lookup
    {
        public int LookupID { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// These strings have no initializer, so any a constructor does not take stay null.
        /// </summary>
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string ParentShortName { get; set; }
        public bool Valid { get; set; }

        public Lookup() { }
        /// <summary>
        /// Leaves LookupID and Type at 0 and Valid false.
        /// </summary>
        public Lookup(
            string name,
            string shortName)
        {
            Name = name;
            ShortName = shortName;
        }
        public Lookup(
            int lookupID,
            int type,
            string name,
            string shortName,
            string parentShortName,
            bool valid)
        {
            LookupID = lookupID;
            Type = type;
            Name = name;
            ShortName = shortName;
            ParentShortName = parentShortName;
            Valid = valid;
        }
        public Lookup(
            int lookupID,
            string name)
        {
            LookupID = lookupID;
            Name = name;
        }
    }
}
