using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace eLibrary
{
    /// <summary>
    /// A title's details as the title server answers them (download.php?rtype=xml): its name,
    /// publisher, total size in bytes, ID, content folder, launch file and the URLs of its content
    /// files.
    /// </summary>
    [XmlRoot("download")]
    public class DownloadInfo
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(DownloadInfo));

        public string titleName;
        public string publisher;
        public string totalSize;
        public string titleid;
        public string contentFolder;
        public string launchFile;

        [XmlArray("files"), XmlArrayItem("file")]
        public List<string> files = new List<string>();

        /// <summary>
        /// Reads the server's answer; null when it isn't such XML.
        /// </summary>
        public static DownloadInfo DeserializeCreate(string xml)
        {
            try
            {
                using (StringReader reader = new StringReader(xml))
                    return (DownloadInfo)serializer.Deserialize(reader);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public string Serialize()
        {
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }
    }
}
