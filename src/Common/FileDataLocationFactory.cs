using System;

namespace TorroTia.Common
{
    /// <summary>
    /// Each FileData object can have a different location where the data is stored. 
    /// Allows to control clients who handle the data of FileData.
    /// Currently the database or the file system are possible.
    /// </summary>
    public enum FileDataLocation : byte
    {
        /// <summary>
        /// The file data is stored in the database. 
        /// </summary>
        Database = 1,

        /// <summary>
        /// At the moment this location is retired, because S3 is the preferred object storage.
        /// The file data is stored in the file system, e.g. the CDSServer local file system.
        /// This requires a valid SetupPath in CDS configs.
        /// </summary>
        FileSystem = 2,

        /// <summary>
        /// Stored as a byte, so the numeric values 1, 2 and 3 are what persisted or transmitted
        /// data holds; renumbering or reordering members changes how existing records are read. No
        /// member has the value 0, so a default-initialized FileDataLocation matches none of the
        /// named locations. Unlike the other two members, this one carries no doc comment about how
        /// its data is addressed or what configuration it needs. New locations need a new explicit
        /// value here and matching handling in each IFileDataLocationFactory implementation that
        /// switches on this type. GetFileDataLocationByCategory returns one of these values, and
        /// when checkAvailability is true, the choice can vary with the availability of the storage
        /// checked at that moment. Callers that store the returned value alongside a FileData
        /// record then depend on these exact numbers when reading it back later through
        /// GetFileDataLocationAdapter, so existing values must stay stable across releases.
        /// </summary>
        S3ObjectStorage =3,
    }

    /// <summary>
    /// Interface used to wrap access to file data stored in FileDataLocations. 
    /// An instance of this is returned by a FileDataLocationFactory.
    /// </summary>
    public interface IFileDataLocationAdapter
    {
        /// <summary>
        /// Returns the file data, whereas the selection consideres the given parameters.
        /// </summary>
        /// <param name="offset">Specifies the start point of the returned data.</param>
        /// <param name="length">Specifies the amount of data returned. -1 for undefined length (very long files may throw a EntityUncatchedException: Exception of type 'System.OutOfMemoryException' was thrown.)</param>
        /// <returns></returns>
        byte[] GetFileData(int offset, int length);

        /// <summary>
        /// Returns the complete file data.
        /// </summary>
        /// <returns></returns>
        byte[] GetFileData();

        /// <summary>
        /// Deletes the file data.
        /// </summary>
        /// <returns></returns>
        bool DeleteFileData();

        /// <summary>
        /// Initializes the attached resource for writing file data. 
        /// Must be called once before WriteFileData(..).
        /// </summary>
        void StartWritingFileData();
        /// <summary>
        /// Writes next data chunk. StartWritingFileData() must be called once before.
        /// </summary>
        /// <param name="data"></param>
        void WriteFileData(byte[] data);
        /// <summary>
        /// Convenient method for writing the whole file data in the preferred storage location.
        /// StartWritingFileData() is called internally and data is written in chunks of 1 MB.
        /// </summary>
        /// <param name="data"></param>
        void WriteFullFileData(byte[] data);
        /// <summary>
        /// Stops writing file data.
        /// </summary>
        void EndWritingData();
        /// <summary>
        /// Stops writing file data and deletes already written file data.
        /// </summary>
        void CancelWritingData();
        /// <summary>
        /// Returns the string resource, which stores the new adable resource like a uri.
        /// </summary>
        TorroTia.Globalization.SStringResources MovedToStringResource { get; }

        /// <summary>
        /// Returns true, if the adapter can read file data.
        /// </summary>
        /// <returns></returns>
        bool CheckFile();
    }

    /// <summary>
    /// Interface of a factory class, which creates IFileDataLocationAdapter objects.
    /// </summary>
    public interface IFileDataLocationFactory
    {
        /// <summary>
        /// True, if instance is initialized correctly. 
        /// </summary>
        bool Ready { get; }
        /// <summary>
        /// Creates a file location object, which provide access to file data stored in the passed file data location.
        /// The caller is expected to dispose the returned object as it is no longer in use.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="fileDataId"></param>
        /// <param name="lastModification"></param>
        /// <returns></returns>
        IFileDataLocationAdapter GetFileDataLocationAdapter(FileDataLocation location, Guid fileDataId, DateTime lastModification);
        /// <summary>
        /// Determines the currently best file data for the category. E.g. for images, the file system 
        /// provides usually better performance. For other data the database is the right location. 
        /// </summary>
        /// <param name="category"></param>
        /// <param name="checkAvailability">If true checks filesystem availability</param>
        /// <returns>The preferred FileDataLocation </returns>
        FileDataLocation GetFileDataLocationByCategory(string category, bool checkAvailability);
    }
}
