// Stand-in for Firebase Storage for Unity (Firebase.Storage). Not the real SDK and no network: the
// bucket is a set of named byte arrays in memory for the run. Uploads and downloads hand back
// finished tasks; a missing object fails its task with ObjectNotFound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Firebase.Storage
{
    public class FirebaseStorage
    {
        static FirebaseStorage defaultInstance;

        FirebaseStorage(FirebaseApp app, string bucket)
        {
            App = app;
            Bucket = bucket;
        }

        public static FirebaseStorage DefaultInstance
        {
            get
            {
                if (defaultInstance == null)
                {
                    defaultInstance = new FirebaseStorage(FirebaseApp.DefaultInstance, FirebaseApp.DefaultInstance.Options.StorageBucket);
                }
                return defaultInstance;
            }
        }

        /// <summary>Any "gs://bucket" url names the same in-memory files.</summary>
        public static FirebaseStorage GetInstance(string url)
        {
            return new FirebaseStorage(FirebaseApp.DefaultInstance, StorageFiles.BucketOf(url));
        }

        public FirebaseApp App { get; private set; }
        internal string Bucket { get; private set; }

        public StorageReference RootReference
        {
            get { return new StorageReference(this, string.Empty); }
        }

        public StorageReference GetReference(string location)
        {
            return new StorageReference(this, Firebase.Database.DatabaseTree.Normalize(location));
        }

        public StorageReference GetReferenceFromUrl(string fullUrl)
        {
            return new StorageReference(this, StorageFiles.PathOf(fullUrl));
        }
    }

    public class StorageReference
    {
        readonly FirebaseStorage storage;
        readonly string path;

        internal StorageReference(FirebaseStorage storage, string path)
        {
            this.storage = storage;
            this.path = path;
        }

        public FirebaseStorage Storage
        {
            get { return storage; }
        }

        public string Bucket
        {
            get { return storage.Bucket; }
        }

        /// <summary>The full path, starting with "/".</summary>
        public string Path
        {
            get { return "/" + path; }
        }

        public string Name
        {
            get
            {
                int slash = path.LastIndexOf('/');
                return slash < 0 ? path : path.Substring(slash + 1);
            }
        }

        public StorageReference Root
        {
            get { return new StorageReference(storage, string.Empty); }
        }

        public StorageReference Parent
        {
            get
            {
                if (path.Length == 0)
                {
                    return null;
                }
                int slash = path.LastIndexOf('/');
                return new StorageReference(storage, slash < 0 ? string.Empty : path.Substring(0, slash));
            }
        }

        public StorageReference Child(string pathString)
        {
            string child = Firebase.Database.DatabaseTree.Normalize(pathString);
            return new StorageReference(storage, path.Length == 0 ? child : path + "/" + child);
        }

        public Task<StorageMetadata> PutBytesAsync(byte[] bytes, MetadataChange customMetadata = null)
        {
            if (bytes == null)
            {
                return Task.FromException<StorageMetadata>(new StorageException(StorageException.ErrorUnknown, "No bytes to upload."));
            }
            StorageFiles.Put(path, bytes, customMetadata == null ? null : customMetadata.ContentType);
            return Task.FromResult(Metadata());
        }

        /// <summary>Uploads a local file (a path or a file:// url).</summary>
        public Task<StorageMetadata> PutFileAsync(string filePath, MetadataChange customMetadata = null)
        {
            string local = StorageFiles.LocalPath(filePath);
            if (!File.Exists(local))
            {
                return Task.FromException<StorageMetadata>(new StorageException(StorageException.ErrorUnknown, "The local file " + filePath + " does not exist."));
            }
            StorageFiles.Put(path, File.ReadAllBytes(local), customMetadata == null ? null : customMetadata.ContentType);
            return Task.FromResult(Metadata());
        }

        public Task<byte[]> GetBytesAsync(long maxDownloadSizeBytes)
        {
            byte[] bytes = StorageFiles.Get(path);
            if (bytes == null)
            {
                return Task.FromException<byte[]>(NotFound());
            }
            if (bytes.LongLength > maxDownloadSizeBytes)
            {
                return Task.FromException<byte[]>(new StorageException(StorageException.ErrorUnknown, "The object is larger than " + maxDownloadSizeBytes + " bytes."));
            }
            return Task.FromResult((byte[])bytes.Clone());
        }

        /// <summary>Downloads to a local file (a path or a file:// url), making its folder.</summary>
        public Task GetFileAsync(string destinationFilePath)
        {
            byte[] bytes = StorageFiles.Get(path);
            if (bytes == null)
            {
                return Task.FromException(NotFound());
            }
            string local = StorageFiles.LocalPath(destinationFilePath);
            string folder = System.IO.Path.GetDirectoryName(local);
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
            if (StorageFiles.Get(path) == null)
            {
                return Task.FromException<Uri>(NotFound());
            }
            return Task.FromResult(StorageFiles.DownloadUrl(storage.Bucket, path));
        }

        public Task<StorageMetadata> GetMetadataAsync()
        {
            if (StorageFiles.Get(path) == null)
            {
                return Task.FromException<StorageMetadata>(NotFound());
            }
            return Task.FromResult(Metadata());
        }

        public Task DeleteAsync()
        {
            if (!StorageFiles.Delete(path))
            {
                return Task.FromException(NotFound());
            }
            return Task.CompletedTask;
        }

        StorageMetadata Metadata()
        {
            byte[] bytes = StorageFiles.Get(path);
            return new StorageMetadata(this, bytes == null ? 0 : bytes.LongLength, StorageFiles.ContentType(path));
        }

        StorageException NotFound()
        {
            return new StorageException(StorageException.ErrorObjectNotFound, "Object does not exist at location " + Path + ".");
        }

        public override string ToString()
        {
            return "gs://" + storage.Bucket + Path;
        }
    }

    public class StorageMetadata
    {
        internal StorageMetadata(StorageReference reference, long size, string contentType)
        {
            Reference = reference;
            SizeBytes = size;
            ContentType = contentType;
        }

        public StorageReference Reference { get; private set; }
        public string Path { get { return Reference.Path; } }
        public string Name { get { return Reference.Name; } }
        public string Bucket { get { return Reference.Bucket; } }
        public long SizeBytes { get; private set; }
        public string ContentType { get; private set; }
    }

    public class MetadataChange
    {
        public string ContentType { get; set; }
    }

    public class StorageException : Exception
    {
        public const int ErrorUnknown = -13000;
        public const int ErrorObjectNotFound = -13010;

        public StorageException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }

    /// <summary>The stand-in bucket: path → bytes, shared by every storage instance.</summary>
    internal static class StorageFiles
    {
        static readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        static readonly Dictionary<string, string> types = new Dictionary<string, string>();

        internal static string BucketOf(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return FirebaseApp.DefaultInstance.Options.StorageBucket;
            }
            string rest = url;
            int scheme = rest.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
            {
                rest = rest.Substring(scheme + 3);
            }
            int slash = rest.IndexOf('/');
            return slash < 0 ? rest : rest.Substring(0, slash);
        }

        internal static string PathOf(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }
            string rest = url;
            int scheme = rest.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
            {
                rest = rest.Substring(scheme + 3);
                int slash = rest.IndexOf('/');
                rest = slash < 0 ? string.Empty : rest.Substring(slash);
            }
            // A download url keeps the object path escaped after "/o/".
            int o = rest.IndexOf("/o/", StringComparison.Ordinal);
            if (o >= 0)
            {
                rest = Uri.UnescapeDataString(rest.Substring(o + 3).Split('?')[0]);
            }
            return Firebase.Database.DatabaseTree.Normalize(rest);
        }

        internal static string LocalPath(string pathOrUrl)
        {
            if (pathOrUrl != null && pathOrUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                return new Uri(pathOrUrl).LocalPath;
            }
            return pathOrUrl;
        }

        internal static Uri DownloadUrl(string bucket, string path)
        {
            return new Uri("https://firebasestorage.invalid/v0/b/" + bucket + "/o/" + Uri.EscapeDataString(path) + "?alt=media");
        }

        internal static void Put(string path, byte[] bytes, string contentType)
        {
            files[path] = (byte[])bytes.Clone();
            types[path] = contentType ?? "application/octet-stream";
        }

        internal static byte[] Get(string path)
        {
            byte[] bytes;
            return files.TryGetValue(path, out bytes) ? bytes : null;
        }

        internal static string ContentType(string path)
        {
            string type;
            return types.TryGetValue(path, out type) ? type : null;
        }

        internal static bool Delete(string path)
        {
            types.Remove(path);
            return files.Remove(path);
        }

        internal static List<string> Paths()
        {
            List<string> paths = new List<string>(files.Keys);
            paths.Sort(string.CompareOrdinal);
            return paths;
        }
    }
}
