/*
 * Contract for one fetchable resource: the operations it needs, its relative path, its origin and
 * destination roots, and an asynchronous fetch that can take progress listeners and a cancellation
 * token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Torlafen.WEB
{
    public interface IFileStoreObject
    {
        FileOperationsRequired FileOperationsRequired { get; }

        string ResourcePath { get; }

        string OriginFileStore { get; }

        string DestinationFileStore { get; }

        Task<FilePackage> ReceiveInLocalDirectoryAsync();

        Task<FilePackage> ReceiveInLocalDirectoryAsync(IProgress<DownloadProgress> downloadProgress, IProgress<ExtractProgress> extractProgress, CancellationToken token);
    }
}
