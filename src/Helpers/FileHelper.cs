/*
 * Wraps the Xceed compression library. Each public method first calls initLicense, which assigns
 * the license key to the Licenser once per process before any compression call. The byte-array
 * methods use QuickCompression in memory, while the two file methods pull decompressed data
 * through a CompressedStream in 1024-byte chunks and write it to a destination file.
 */
using System;
using System.IO;
using Xceed.Compression;

namespace TorroTia.Helpers
{
	public class FileHelper
	{
        private static string XCeedLicense = "YOUR-XCEED-LICENSE-KEY";
        /// <summary>
        /// Set on the first initLicense call; later calls skip the assignment.
        /// </summary>
        private static bool licensed = false;

        private static void initLicense()
        {
            if (!licensed)
            {
                licensed = true;
                Xceed.Compression.Licenser.LicenseKey = XCeedLicense;
            }
        }

        public static void InitLicense()
        {
            initLicense();
        }
        public static byte[] CompressData(byte[] data)
		{
            initLicense();
            return QuickCompression.Compress(data);
		}
		
		public static byte[] DecompressData(byte[] data, int EstimatedFileSize)
		{
            initLicense();
            return QuickCompression.Decompress(data);
        }
		
		public static void DecompressDataToFile(byte[] data, string FileName)
		{
			initLicense();
			// FileMode.Create truncates an existing destination file, so a failed decompression
			// can leave it partly written.
			FileStream Out = new FileStream(FileName, FileMode.Create, FileAccess.Write);
			MemoryStream mem = new MemoryStream(data);
			CompressedStream inputStream = new CompressedStream(mem);

			var buffer = new Byte[1024];
			while (true) 
			{
				int bytesRead;
				// Read returns 0 only once the compressed input is exhausted, and that ends the
				// copy loop.
				bytesRead = inputStream.Read(buffer, 0, buffer.Length);
				if (bytesRead > 0) 
				{
					Out.Write(buffer, 0, bytesRead);
				}
				else
				{
					break;
				}      
			}
			Out.Close();
			inputStream.Close();
			mem.Dispose();
			inputStream.Dispose();
		}

		/// <summary>
		/// Decompresses the contents of a compressed file to another file.
		/// </summary>
		/// <param name="FileNameSource">The path to the compressed file.</param>
		/// <param name="FileNameDest">The path to the uncompressed output file.</param>
		public static void DecompressFileToFile(string FileNameSource, string FileNameDest)
		{
			initLicense();
			FileStream In = File.OpenRead(FileNameSource);
			FileStream Out = new FileStream(FileNameDest, FileMode.Create, FileAccess.Write);
			CompressedStream inputStream = new CompressedStream(In);

			var buffer = new Byte[1024];
			while (true)
			{
				int bytesRead;
				bytesRead = inputStream.Read(buffer, 0, buffer.Length);
				if (bytesRead > 0)
				{
					Out.Write(buffer, 0, bytesRead);
				}
				else
				{
					break;
				}
			}
			Out.Close();
			inputStream.Close();
			In.Close();
		}
	}
}
