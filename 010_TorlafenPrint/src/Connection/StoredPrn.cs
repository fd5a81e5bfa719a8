/*
 * Opens embedded resources of this assembly as streams, with the resource name given either as a
 * fixed string or as a function evaluated on every read of FileStream. Each read opens a new
 * stream, which the caller owns and must dispose, and a name that matches no resource throws
 * ArgumentException.
 */
using System;
using System.Reflection;

namespace Torlafen.Print.Connection
{
    internal class StoredPrn
    {
        protected StoredPrn(Func<string> resourcePath)
        {
            GetResourcePath = resourcePath;
        }

        public virtual System.IO.Stream FileStream => GetResourceStream(GetResourcePath());

        private Func<string> GetResourcePath { get; }

        /// <summary>
        /// The getter runs each time FileStream is read, so the resource chosen can change between
        /// reads.
        /// </summary>
        public static StoredPrn FromManifestGetter(Func<string> getPath)
        {
            return new StoredPrn(getPath);
        }

        public static StoredPrn FromManifestString(string resourcePath)
        {
            return new StoredPrn(() => resourcePath);
        }

        protected static System.IO.Stream GetResourceStream(string resourcePath)
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(resourcePath)
                      ?? throw new ArgumentException(nameof(resourcePath) + " was invalid.");
        }
    }
}
