// Part of the XNA 3.1 stand-in (see README): save storage; a container is a real folder under the user's local application data.
using System;
using System.IO;
using System.Reflection;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        internal StorageDevice() { }
        public bool IsConnected => true;
        public StorageContainer OpenContainer(string titleName) { return new StorageContainer(titleName); }
    }

    public class StorageContainer : IDisposable
    {
        internal StorageContainer(string titleName)
        {
            string program = (Assembly.GetEntryAssembly() ?? typeof(StorageContainer).Assembly).GetName().Name;
            Path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "SavedGames", program, titleName);
            Directory.CreateDirectory(Path);
        }
        public string Path { get; }
        public void Dispose() { }
    }
}
