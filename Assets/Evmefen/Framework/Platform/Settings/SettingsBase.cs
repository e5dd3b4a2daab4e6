/*
 * Loads a table of settings, one "id=value" row per setting, and lets subclasses read and write
 * typed values in it. The table comes either from a Unity Resources text asset or from a saved
 * copy in the persistent data folder. The constructor stores the file name and location and then
 * calls Reload, so Table is filled before any Get or Set runs. Set writes to disk only for the
 * UserFolder location; for Default, changes live in memory until the next Reload replaces the
 * table.
 */
using System;
using Evmefen.Framework.Core.Io;
using Evmefen.Framework.Platform.Extensions;
using UnityEngine;
using System.IO;

namespace Evmefen.Framework.Platform.Settings
{
    public abstract class SettingsBase
    {
        /// <summary>
        /// Shared by every load and save. With '=' as the column separator, each line splits into
        /// an id cell and a value cell, and trimming drops any spaces around the '='.
        /// </summary>
        private static readonly CSVSetting Csv = new CSVSetting(true, true) {
            ColumnSeparator = '=',
            TrimCells = true
        };

        /// <summary>
        /// gets dynamically generated
        /// </summary>
        public Table Table { get; private set; }

        protected FileLocation location;
        /// <summary>
        /// Used as-is as the Resources path and, with ".txt" appended, as the file name under the
        /// persistent data folder.
        /// </summary>
        protected string fileName;

        protected SettingsBase(string fileName, FileLocation location)
        {
            this.fileName = fileName;
            this.location = location;
            // Runs from the base constructor, before any subclass constructor body, so loading may
            // depend only on the two fields set just above.
            this.Reload();
        }

        /// <summary>
        /// Reads the Settings file from the current file location.
        /// </summary>
        public void Reload()
        {
            switch (this.location)
            {
                case FileLocation.Default:
                    this.LoadFromDefaultLocation();
                    break;

                case FileLocation.UserFolder:
                    string persistentFilePath = this.GetPersistentFilePath();
                    // A user file exists only after a Set has saved one; until then the bundled
                    // defaults are read.
                    if(File.Exists(persistentFilePath))
                    {
                        this.Table = new Table(persistentFilePath, Csv);
                    }
                    else
                    {
                        this.LoadFromDefaultLocation();
                    }
                    break;

                case FileLocation.Internet:
                    // A subclass built with Internet or an unknown location fails in its
                    // constructor, because Reload runs there.
                    throw new NotImplementedException("please implement the logic to load new settings files from the web");
                default:
                    throw new NotImplementedException("unexpected file location");
            }
        }

        /// <summary>
        /// Gets the setting with name Id
        /// </summary>
        /// <param name="id">Id to get the value for e.g. "LoadingTime"</param>
        /// <param name="defaultValue">default value if none is found</param>
        /// <returns>value of the setting, otherwise valid default</returns>
        protected T Get<T>(string id, T defaultValue)
        {
            T retval;
            // Reads the "value" column of the row named id. When TryGet fails, the error is logged
            // and the caller's default is returned; for example, Get("LoadingTime", 5) with no
            // such row returns 5.
            if (this.Table.TryGet("value", id, out retval) == false)
            {
                this.LogErrorFormat("Could not interpret setting '{0}' returning default value '{1}'", id, defaultValue);
                return defaultValue;
            }
            return retval;
        }

        /// <summary>
        /// Sets the setting value in the config file
        /// </summary>
        /// <param name="id"></param>
        /// <param name="val"></param>
        protected void Set<T>(string id, T val)
        {
            // An unknown id is appended as a two-cell row (id, value), matching the id=value
            // layout; a known id has only its value cell overwritten.
            if (this.Table.ContainsRow(id) == false)
            {
                this.LogErrorFormat("setting with id '{0}' not found... adding it with value '{1}'", id, val);
                this.Table.AppendRow(new string[] { id, val.ToString() });
            }
            else {
                this.Table["value", id] = val.ToString();
            }

            // The whole table is rewritten on each Set, so the file's first save also persists any
            // rows loaded from the default resource.
            if (this.location == FileLocation.UserFolder) {
                this.Table.Save(this.GetPersistentFilePath(), Csv);
            }
        }

        private string GetPersistentFilePath()
        {
            // For example, fileName "GameSettings" becomes
            // "<persistentDataPath>/GameSettings.txt". The directory is created first because
            // fileName may contain subfolders.
            string persistentFilePath = Path.Combine(UnityEngine.Application.persistentDataPath, fileName + ".txt");
            if (!System.IO.Directory.Exists(Path.GetDirectoryName(persistentFilePath)))
            {
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(persistentFilePath));
            }
            return persistentFilePath;
        }

        private void LoadFromDefaultLocation()
        {
            TextAsset stringAsset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
            // If the asset is missing, the table holds only the header row, so each Get returns
            // its default and each Set appends a row.
            string csvContents = stringAsset != null ? stringAsset.text : "id=value\n";
            this.Table = new Table(csvContents, this.fileName, Csv);
        }
    }
}
