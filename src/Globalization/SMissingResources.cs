/*
 * Collects resource keys that could not be localized into one lazily created, process-wide list
 * that ignores duplicates. The constructor loads earlier keys, stored as an XML string array under
 * the local application data folder, and the finalizer writes the list back, so keys reach disk
 * only when the instance is finalized.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

using TorroTia.Config;

namespace TorroTia.Globalization
{
	internal class SMissingResources : List<String>
	{
		private static readonly System.Xml.Serialization.XmlSerializer m_Serializer = new XmlSerializer(typeof(string[]));
		private static SMissingResources singleton;
		DirectoryInfo m_Directory;
		FileInfo m_File;

		public SMissingResources()
		{
			System.Text.StringBuilder filename = new System.Text.StringBuilder("");
			filename.Append(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
			filename.Append("\\");
			// The folder name comes from the localized OEM name, so the resource manager must be
			// usable when this constructor runs.
			filename.Append(SResourceManager.Localize(SStringResources.OEMName));

			m_Directory = new DirectoryInfo(filename.ToString());
			if (!m_Directory.Exists)
				m_Directory.Create();

			m_File = new FileInfo(m_Directory.FullName + "\\" + Config.Config.AppName + ".MissingResources.xml");

			if (m_File.Exists)
			{
				using (Stream fs = new FileStream(m_File.FullName, FileMode.Open))
				{
					string[] strArr = (string[])m_Serializer.Deserialize(fs);
					AddRange(strArr);
				}
			}
		}

		~SMissingResources()
		{
			try
			{
				// An empty list skips the write and leaves any existing file unchanged; write
				// errors are swallowed so the finalizer never throws.
				if (Count > 0)
				{
					System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
					settings.CloseOutput = true;
					System.Xml.XmlWriter w = System.Xml.XmlWriter.Create(m_File.FullName, settings);
					m_Serializer.Serialize(w, ToArray());
					w.Close();
				}
			}
			catch
			{

			}
		}

		public static void Init()
		{
			if (singleton == null)
				singleton = new SMissingResources();
		}

		public static void AddMissingResource(string resource)
		{
			SMissingResources.Init();

			if (!singleton.Contains(resource))
				singleton.Add(resource);
		}
	}
}
