/*
 * Stores app settings in a local SQLite database file in the app data directory. Init opens the
 * file lazily and creates the AppSettings table. Every public method awaits Init before it uses
 * the shared connection. GetSessionInfo yields the first stored row, or an unsaved blank record if
 * none exists. The update methods change one field on that record and insert it when the update
 * touches no row.
 */
using CALMEDOR.Shared.Models;
using SQLite;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Analytics = Plugin.GoogleAnalytics.CrossGoogleAnalytics;
using System.Linq;
using Xamarin.CommunityToolkit.Extensions;

namespace CALMEDOR.Services
{
    public static class SessionService
    {
        /// <summary>
        /// All methods share this connection; it stays null until Init first runs, and later calls
        /// reuse it.
        /// </summary>
        static SQLiteAsyncConnection db;

        static async Task Init()
        {
            if (db != null)
                return;

            // SQLLiteSessionDB
            var databasePath = Path.Combine(FileSystem.AppDataDirectory, "MyData.db");

            // Dates are stored as tick counts rather than as text.
            db = new SQLiteAsyncConnection(databasePath, storeDateTimeAsTicks: true);

            // Creates the AppSettings table if it is absent and leaves an existing one in place.
            var result = await db.CreateTableAsync<AppSettings>();
        }

        public static async Task<int> GetNumRecsInAppSettings()
        {
            await Init();
            return await db.Table<AppSettings>().CountAsync();
        }

        public static async Task AddSessionInfo(string sessionID)
        {
            await Init();
            // Inserts a new row without checking for existing ones, so repeated calls add rows
            // while GetSessionInfo reads only the first.
            AppSettings asSession = new AppSettings { SessionID = sessionID };
            // Single Record
            var result = await db.InsertAsync(asSession);
        }

        public static async Task UpdateSessionInfo(string sessionID)
        {
            await Init();
            // When no row exists this gets an unsaved blank record, and UpdateAsync then changes
            // nothing, so the record is inserted instead.
            AppSettings asSession = await GetSessionInfo();

            if (asSession != null)
            {
                asSession.SessionID = sessionID;
                var result = await db.UpdateAsync(asSession);
                if (result == 0)
                    await db.InsertAsync(asSession);
            }
        }

        public static async Task UpdateDarkModeSetting(Boolean darkMode)
        {
            await Init();
            AppSettings asSession = await GetSessionInfo();

            if (asSession != null)
            {
                // Only DarkMode is set; on a blank record the other fields keep their defaults
                // when it is inserted.
                asSession.DarkMode = darkMode;
                var result = await db.UpdateAsync(asSession);
                if (result == 0)
                    await db.InsertAsync(asSession);
            }
        }

        public static async Task<AppSettings> GetSessionInfo()
        {
            await Init();
            // Returns null when the table is empty, which is handled below.
            var result = await db.Table<AppSettings>().FirstOrDefaultAsync();

            if (result == null)
            {
                AppSettings asSession = new AppSettings();
                return asSession;
            }
            else
                return result;
        }
    }
}
