// Stand-in for XNA 4.0's Microsoft.Xna.Framework.Storage (Xbox storage devices): a small working replacement
// over real files. The device is the folder named by ALIENHIDEOUT_STORAGE (default: $XDG_DATA_HOME or
// ~/.local/share, then AlienHideout/storage); a container is a sub-folder named by its display name.
using System;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// A storage device: one folder on disk.
    /// </summary>
    public sealed class StorageDevice
    {
        readonly string rootPath;

        StorageDevice(string rootPath)
        {
            this.rootPath = rootPath;
        }

        /// <summary>
        /// The storage folder: ALIENHIDEOUT_STORAGE, else (XDG_DATA_HOME or ~/.local/share)/AlienHideout/storage.
        /// </summary>
        public static string RootPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("ALIENHIDEOUT_STORAGE");
                if (!string.IsNullOrEmpty(path))
                {
                    return path;
                }
                string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
                if (string.IsNullOrEmpty(dataHome))
                {
                    dataHome = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
                }
                return Path.Combine(dataHome, "AlienHideout", "storage");
            }
        }

        /// <summary>The folder is always there.</summary>
        public bool IsConnected { get { return true; } }

        #region Device selector

        /// <summary>
        /// Asks the player to choose a device: completes at once (calling the callback) with the storage folder.
        /// </summary>
        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return BeginShowSelector(callback, state);
        }

        /// <summary>
        /// Asks for a device: completes at once (calling the callback) with the storage folder.
        /// </summary>
        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            return CompletedAsyncResult.Complete(new StorageDevice(RootPath), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedAsyncResult)result).Result;
        }

        #endregion

        #region Containers

        /// <summary>
        /// Opens (creating it if needed) the container of that name; completes at once.
        /// </summary>
        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string path = Path.Combine(rootPath, displayName);
            Directory.CreateDirectory(path);
            return CompletedAsyncResult.Complete(new StorageContainer(path), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((CompletedAsyncResult)result).Result;
        }

        #endregion
    }

    /// <summary>
    /// A container: one sub-folder of the device's folder.
    /// </summary>
    public sealed class StorageContainer : IDisposable
    {
        readonly string path;

        internal StorageContainer(string path)
        {
            this.path = path;
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(path, file));
        }

        public Stream OpenFile(string file, FileMode mode)
        {
            return new FileStream(Path.Combine(path, file), mode);
        }

        /// <summary>Closes the container (files are written when their streams close).</summary>
        public void Dispose()
        {
        }
    }
}
