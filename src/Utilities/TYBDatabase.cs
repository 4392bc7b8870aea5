/*
 * Wraps one SQLite connection, creating both tables if they are absent, and reads and writes the
 * settings row and the meal history. Settings fall back to the defaults when no row exists, and
 * the history comes back with the oldest meal first.
 */
using System.Collections.Generic;
using SQLite;
using TimeYourBites.Models;

namespace TimeYourBites.Utilities
{
    public class TYBDatabase
    {
        readonly SQLiteConnection _database;

        public TYBDatabase(string dbPath)
        {
            _database = new SQLiteConnection(dbPath);
            _database.CreateTable<BitesHistory>();
            _database.CreateTable<Settings>();
        }

        public Settings GetSettings() => _database.Table<Settings>().FirstOrDefault() ?? new Settings();

        public void SaveSettings(Settings settings) => _database.InsertOrReplace(settings);

        public List<BitesHistory> GetBitesHistory() => _database.Table<BitesHistory>().OrderBy(meal => meal.DateTimeMealStarted).ToList();

        public void SaveBitesHistory(BitesHistory meal) => _database.Insert(meal);
    }
}
