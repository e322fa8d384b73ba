/*
 * Pairs a source path with its text, read from disk or written below an output root.
 */
using System.IO;

namespace APIUpdater.Framework.Core
{
    public record SourceFile(string FilePath, string Contents)
    {
        public static SourceFile For(string filePath)
        {
            return new SourceFile(filePath, File.ReadAllText(filePath));
        }

        public void Write(string outputPath)
        {
            // If FilePath is rooted, Path.Combine ignores outputPath.
            var target = Path.Combine(outputPath, FilePath);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.WriteAllText(target, Contents);
        }
    }
}
