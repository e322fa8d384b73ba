/*
 * Splits a compiler response file, line by line, into references, defines and source paths,
 * skipping blank lines and any other option that starts with a dash.
 */
using System.Collections.Generic;
using System.IO;

namespace APIUpdater.Framework.Util
{
    public class CompilerResponseFile
    {
        public List<string> References { get; } = new List<string>();
        public List<string> Defines { get; } = new List<string>();
        public List<string> SourceFiles { get; } = new List<string>();
    }

    public static class CompilerResponseFileParser
    {
        public static CompilerResponseFile Parse(TextReader reader)
        {
            var file = new CompilerResponseFile();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // Values are kept raw, so "-r:'a.dll'" stores 'a.dll' with its quotes still on;
                // Unquote removes them.
                if (line.StartsWith("-r:"))
                    file.References.Add(line.Substring(3));
                else if (line.StartsWith("-define:"))
                    file.Defines.Add(line.Substring(8));
                else if (line != "" && !line.StartsWith("-"))
                    file.SourceFiles.Add(line);
            }
            return file;
        }

        public static string Unquote(this string value)
        {
            // Trims any run of single or double quotes from both ends.
            return value.Trim('"', '\'');
        }
    }
}
