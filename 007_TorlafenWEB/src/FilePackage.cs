/*
 * Holds the outcome of a copy, download or extraction: the source, the destination and an error
 * code from which Result is derived.
 */
namespace Torlafen.WEB
{
    public class FilePackage
    {
        public string OriginPath { get; }
        public string DestinationPath { get; }
        public FileOperationError Error { get; }
        public bool Result { get; }

        private FilePackage(string originPath, string destinationPath, FileOperationError error)
        {
            OriginPath = originPath;
            DestinationPath = destinationPath;
            Error = error;
            // Result is true only when Error is None, so every Failure package reports false.
            Result = Error == FileOperationError.None;
        }

        /// <summary>
        /// Lets a package stand in for its destination path, which is null for failures.
        /// </summary>
        public static implicit operator string(FilePackage file)
        {
            return file.DestinationPath;
        }

        public static FilePackage Success(string originPath, string destinationPath)
        {
            return new FilePackage(originPath, destinationPath, FileOperationError.None);
        }

        public static FilePackage Failure(string originPath, FileOperationError error)
        {
            return new FilePackage(originPath, null, error);
        }
    }
}
