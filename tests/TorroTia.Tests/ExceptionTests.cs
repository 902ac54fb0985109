/*
 * Tests the SBaseException family. A message from a resource is formatted and marked Localized,
 * while plain text is not. Each type adds its own fields to MessageSummary. OverTheWire sends each
 * type's remote form through XmlSerializer and rebuilds it with CreateLocalException, keeping
 * type, message and fields. SDBConcurrencyException names the table and primary key of a DataRow,
 * and UserCertificateException maps a CryptographicException's HResult to an error code.
 */
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;
using TorroTia.Exceptions;
using Xunit;

namespace TorroTia.Tests
{
    public class ExceptionTests
    {
        /// <summary>
        /// Sends the remote form through XmlSerializer and rebuilds the local exception from it.
        /// </summary>
        private static T OverTheWire<T>(T exception) where T : SBaseException
        {
            SRemoteBaseException remote = exception.RemoteException;
            // The serializer is built from the runtime type of RemoteException, so a derived
            // remote form writes and reads back its own extra fields.
            XmlSerializer serializer = new XmlSerializer(remote.GetType());
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, remote);
            var received = (SRemoteBaseException)serializer.Deserialize(new StringReader(writer.ToString()));

            SBaseException local = SBaseException.CreateLocalException(received);
            Assert.IsType<T>(local);
            Assert.Equal(exception.Message, local.Message);
            // The rebuilt exception keeps the deserialized remote object itself, not a new one.
            Assert.Same(received, local.RemoteException);
            return (T)local;
        }

        [Fact]
        public void MessageResourceIsLocalizedAndFormatted()
        {
            var fromResource = new SArgumentException(SMessageResources.InvalidArgument, "port");
            Assert.Equal("The argument port is not valid.", fromResource.Message);
            Assert.True(fromResource.Localized);

            var plain = new SArgumentException("plain text");
            Assert.Equal("plain text", plain.Message);
            Assert.False(plain.Localized);
        }

        [Fact]
        public void MessageSummaryAddsTheFieldsOfEachKind()
        {
            // 255 shows as FF, so the HResult is printed in hex, and the space before the colon
            // belongs to the expected format.
            Assert.Equal("failed : HResult FF", new SCOMException(255, "failed").MessageSummary);
            Assert.Equal("locked: Result: DataLocked", new UserDbException(UserDbException.Err.DataLocked, "locked").MessageSummary);
            // Built from a message and a flag alone, Table and Row stay empty and follow the
            // message after a newline.
            Assert.Equal("changed\nTable: , Row: ", new SDBConcurrencyException("changed", false).MessageSummary);
        }

        [Fact]
        public void RemoteFormRebuildsTheSameExceptionWithItsFields()
        {
            var concurrency = OverTheWire(new SDBConcurrencyException("changed", true));
            Assert.True(concurrency.IsDataSetTimeout);
            // TableName comes back as an empty string, not null, after the round trip.
            Assert.Equal("", concurrency.TableName);

            var timeout = OverTheWire(new STimeoutException(true, SMessageResources.OperationTimeout, "Login"));
            Assert.True(timeout.ClientSide);
            Assert.True(timeout.Localized);
            Assert.Equal("The operation Login has timed out.", timeout.Message);

            // A negative HResult has to survive the round trip unchanged.
            Assert.Equal(-5, OverTheWire(new SCOMException(-5, "com")).HResult);

            var userDb = OverTheWire(new UserDbException(UserDbException.Err.NotFound, "missing"));
            Assert.Equal(UserDbException.Err.NotFound, userDb.ErrorCode);

            var certificate = OverTheWire(new UserCertificateException(new CryptographicException(unchecked((int)0x80070056))));
            Assert.Equal(UserCertificateError.UserCertificatePWBad, certificate.ErrorCode);
            Assert.Equal(unchecked((int)0x80070056), certificate.HResult);

            var config = OverTheWire(new SConfigException("no config"));
            Assert.False(config.Localized);
        }

        [Fact]
        public void ConcurrencyExceptionNamesTableAndRowKey()
        {
            DataTable calls = new DataTable("Calls");
            calls.Columns.Add("Id", typeof(int));
            calls.Columns.Add("Line", typeof(int));
            calls.Columns.Add("Caller", typeof(string));
            // The key has two columns, so RowKey lists both in key order: Id: 5, Line: 2.
            calls.PrimaryKey = new[] { calls.Columns["Id"], calls.Columns["Line"] };
            DataRow row = calls.Rows.Add(5, 2, "Anna");

            var withKey = new SDBConcurrencyException(new DBConcurrencyException("changed", null, new[] { row }));
            Assert.Equal("Calls", withKey.TableName);
            Assert.Equal("Id: 5, Line: 2", withKey.RowKey);

            calls.AcceptChanges();
            // Reading the current values of a deleted row throws, yet the same key text is still
            // expected from RowKey.
            row.Delete();
            Assert.Equal("Id: 5, Line: 2", new SDBConcurrencyException(new DBConcurrencyException("changed", null, new[] { row })).RowKey);

            DataTable notes = new DataTable("Notes");
            notes.Columns.Add("Text", typeof(string));
            var withoutKey = new SDBConcurrencyException(new DBConcurrencyException("changed", null, new[] { notes.Rows.Add("x") }));
            // A table without a primary key gives the text No PrimaryKey instead of a key.
            Assert.Equal("No PrimaryKey", withoutKey.RowKey);
        }

        [Fact]
        public void CertificateErrorFollowsTheLowWordOfTheHResult()
        {
            // 0x80070056 has low word 0x0056 and maps to UserCertificatePWBad; 0x8009310B has low
            // word 0x310B and maps to UserCertificateParsingError.
            Assert.Equal(UserCertificateError.UserCertificatePWBad,
                new UserCertificateException(new CryptographicException(unchecked((int)0x80070056))).ErrorCode);
            Assert.Equal(UserCertificateError.UserCertificateParsingError,
                new UserCertificateException(new CryptographicException(unchecked((int)0x8009310B))).ErrorCode);
        }
    }
}
