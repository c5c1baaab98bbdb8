// Stand-in for EasyStorage, the XNA storage library that Level.cs imports; no package registry
// serves it. It keeps each container as a folder, and each file in it as a file, under one root folder.
using System;
using System.IO;

namespace EasyStorage
{
    class SaveDevice
    {
        private string folder;

        /// <summary>
        /// A storage device whose containers are folders under the given folder.
        /// </summary>
        public SaveDevice(string folder)
        {
            this.folder = folder;
        }

        /// <summary>
        /// A folder on this machine is always ready.
        /// </summary>
        public bool IsReady
        {
            get { return true; }
        }

        /// <summary>
        /// Writes the file through the action. Here it is done before it returns.
        /// </summary>
        public void SaveAsync(string containerName, string fileName, Action<Stream> saveAction)
        {
            // Saving finishes before this returns, unlike EasyStorage, which saves on another
            // thread.
            Directory.CreateDirectory(Path.Combine(folder, containerName));
            using (FileStream stream = File.Create(Path.Combine(folder, containerName, fileName)))
                saveAction(stream);
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(Path.Combine(folder, containerName, fileName));
        }

        /// <summary>
        /// Reads the file through the action.
        /// </summary>
        public void Load(string containerName, string fileName, Action<Stream> loadAction)
        {
            using (FileStream stream = File.OpenRead(Path.Combine(folder, containerName, fileName)))
                loadAction(stream);
        }
    }
}
