/*
 * Saves and restores the user's last selected folder as UserSettings.xml in a given folder, using
 * XmlSerializer and UTF-8 without a byte order mark. Load returns a fresh instance with an empty
 * SelectedFolder when the file is missing.
 */
using SinsuiTool.Common;
using System.IO;
using System.Text;

namespace SinsuiTool.Config
{
    public class UserSettings
    {
        public string SelectedFolder { get; set; } = string.Empty;


        public static UserSettings Load(string folderPath)
        {
            string path = GetFilePath(folderPath);

            if (!File.Exists(path))
            {
                return new UserSettings();
            }

            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(UserSettings));
            using (var sr = new StreamReader(path, new UTF8Encoding(false)))
            {
                // Malformed XML makes Deserialize throw, and the exception is not caught here.
                return (UserSettings)serializer.Deserialize(sr);
            }
        }

        public void Save(string folderPath)
        {
            string path = GetFilePath(folderPath);
            var serializer = new System.Xml.Serialization.XmlSerializer(this.GetType());
            // Overwrites any existing file; the folder must already exist, or StreamWriter throws.
            using (StreamWriter sw = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                serializer.Serialize(sw, this);
            }
        }

        private static string GetFilePath(string folderPath)
        {
            return Path.Combine(folderPath, "UserSettings.xml");
        }
    }
}
