/*
 * Lazily opens the single SQLite connection all repositories share, with its database file under
 * the local application data folder.
 */
using System;
using System.IO;
using SQLite;

namespace MobileApp.Core.DataLayer
{
    public class SqliteConnection
    {
        static readonly object LockObject = new object();
        static SQLiteAsyncConnection _encryptedDb;

        public static SQLiteAsyncConnection GetConnection()
        {
            if (_encryptedDb == null)
            {
                InitializeDB();
            }
            return _encryptedDb;
        }

        static void InitializeDB()
        {
            lock (LockObject)
            {
                // Checked again inside the lock so threads racing past the first check still
                // create one connection.
                if (_encryptedDb == null)
                {
                    string databasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MobileApppDb.db");
                    // false stores DateTime values as text rather than ticks; the repositories'
                    // SQL date comparisons run against that form.
                    var options = new SQLiteConnectionString(databasePath, false, key: "{YOUR_DATABASE_PASSWORD}");
                    _encryptedDb = new SQLiteAsyncConnection(options);
                }
            }
        }
    }
}
