/*
 * Keeps string settings as key/value rows in a SQLite table, which are read back as a dictionary
 * or as one row and written by looking the key up first.
 */
using System.Collections.Generic;
using System.Linq;
using EpicWin;
using SQLite;

public class SettingsKvDatabase : SQLiteConnection
{
    public SettingsKvDatabase(string path) : base(path, false)
    {
        // Creates the SettingsKV table when the connection opens, so later queries can find it.
        CreateTable<SettingsKV>();
    }

    public Dictionary<string, string> GetSettings()
    {
        var databaseSettings = from t in Table<SettingsKV>() select t;
        // ToDictionary throws if two rows share a key.
        return databaseSettings.ToDictionary(kv => kv.Key, kv => kv.Value);
    }

    public SettingsKV GetSetting(string key)
    {
        var settings = from t in Table<SettingsKV>() where t.Key == key select t;
        // Returns null when no row has the key, otherwise the first matching row.
        return !settings.Any() ? null : settings.First();
    }

    public void InsertOrUpdateSetting(string key, string value)
    {
        var setting = GetSetting(key);
        // A missing key is inserted as a new row, and an existing row gets its value replaced.
        if ( setting == null ) {
            setting = new SettingsKV { Key = key, Value = value };
            Insert(setting);
        } else {
            setting.Value = value;
            Update(setting);
        }
    }
}
