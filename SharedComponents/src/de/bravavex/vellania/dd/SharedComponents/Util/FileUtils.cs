/*
 * Reads a whole file as text. FileShare.ReadWrite lets the read proceed while other handles keep
 * the file open for reading or writing.
 */
using System.IO;


namespace de.bravavex.vellania.dd.SharedComponents.Util
{
    public static class FileUtils
    {
        public static string ReadAllTextFromLocked(string filename)
        {
            using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (StreamReader reader = new StreamReader(fileStream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
