/*
 * Writes one string plus a line terminator to a text file, opening and closing it within each
 * call, either appending or replacing its contents.
 */
using System.IO;
namespace LinearAlgebra
{
    class IoLib
    {
        public static void textappend(string path, string text)
        {
            StreamWriter sw
                   = new StreamWriter(path, true);
            sw.AutoFlush = true;
            sw.WriteLine(text);
            sw.Close();
        }

        public static void textoverwrite(string path, string text)
        {
            StreamWriter sw
            = new StreamWriter(path, false);
            sw.AutoFlush = true;
            sw.WriteLine(text);
            sw.Close();
        }
    }
}
