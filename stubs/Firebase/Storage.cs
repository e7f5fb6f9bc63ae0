// Stand-in for Firebase Storage for Unity (Firebase.Storage). Not the real SDK and no network: the
// bucket is a set of named byte arrays in memory for the run. Uploads and downloads hand back
// finished tasks; a missing object fails its task.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Firebase.Storage
{
    public class FirebaseStorage
    {
        static FirebaseStorage defaultInstance;

        FirebaseStorage()
        {
        }

        public static FirebaseStorage DefaultInstance
        {
            get
            {
                if (defaultInstance == null)
                {
                    defaultInstance = new FirebaseStorage();
                }
                return defaultInstance;
            }
        }

        public StorageReference GetReference(string location)
        {
            return new StorageReference(Firebase.Database.DatabaseTree.Normalize(location));
        }
    }

    public class StorageReference
    {
        /// <summary>The bucket: path → bytes.</summary>
        static readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

        readonly string path;

        internal StorageReference(string path)
        {
            this.path = path;
        }

        /// <summary>Uploads a local file (a path or a file:// url).</summary>
        public Task<StorageMetadata> PutFileAsync(string filePath)
        {
            string local = LocalPath(filePath);
            if (!File.Exists(local))
            {
                return Task.FromException<StorageMetadata>(new StorageException("The local file " + filePath + " does not exist."));
            }
            files[path] = File.ReadAllBytes(local);
            return Task.FromResult(new StorageMetadata());
        }

        /// <summary>Downloads to a local file (a path or a file:// url), making its folder.</summary>
        public Task GetFileAsync(string destinationFilePath)
        {
            byte[] bytes;
            if (!files.TryGetValue(path, out bytes))
            {
                return Task.FromException(NotFound());
            }
            string local = LocalPath(destinationFilePath);
            string folder = Path.GetDirectoryName(local);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.WriteAllBytes(local, bytes);
            return Task.CompletedTask;
        }

        /// <summary>A url naming the object; it is never served (the .invalid host does not resolve).</summary>
        public Task<Uri> GetDownloadUrlAsync()
        {
            if (!files.ContainsKey(path))
            {
                return Task.FromException<Uri>(NotFound());
            }
            return Task.FromResult(new Uri("https://firebasestorage.invalid/v0/b/standin.appspot.invalid/o/" + Uri.EscapeDataString(path) + "?alt=media"));
        }

        StorageException NotFound()
        {
            return new StorageException("Object does not exist at location /" + path + ".");
        }

        static string LocalPath(string pathOrUrl)
        {
            if (pathOrUrl != null && pathOrUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                return new Uri(pathOrUrl).LocalPath;
            }
            return pathOrUrl;
        }
    }

    /// <summary>What an upload stored; the game reads none of it.</summary>
    public class StorageMetadata
    {
    }

    public class StorageException : Exception
    {
        public StorageException(string message) : base(message)
        {
        }
    }
}
