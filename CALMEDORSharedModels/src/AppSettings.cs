/*
 * A settings row stored in a local SQLite table, whose Id the database assigns on insert.
 */
using SQLite;

namespace CALMEDOR.Shared.Models
{
    public class AppSettings
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string SessionID { get; set; }
        public bool DarkMode { get; set; }

        public AppSettings()
        {
            this.SessionID = "ABC123";
            this.DarkMode = false;
        }
    }
}
