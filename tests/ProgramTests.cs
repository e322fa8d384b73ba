/*
 * Runs the program's entry point in-process and checks exit codes and output. It covers verifying
 * configurations against assemblies and rewriting scripts in each language from a response file.
 */
using System;
using System.IO;
using APIUpdater.Framework.Core;
using Xunit;

namespace Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Gone's upgrade marker names a target that does not exist, and Old carries no marker at
        /// all.
        /// </summary>
        [Obsolete("(UnityUpgradable) -> Missing")]
        public static int Gone;
        [Obsolete]
        public static int Old;

        private static int Run(params string[] args)
        {
            return (int)typeof(SourceFile).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        [Fact]
        public void VerifiesConfig()
        {
            Assert.Equal(0, Run("--verify-config", typeof(UnityEngine.Physics).Assembly.Location));
            Assert.Equal(-1, Run("--verify-config", typeof(ProgramTests).Assembly.Location));
            Assert.Equal(-1, Run("--verify-config"));
        }

        [Theory]
        [InlineData("cs", "// bounceTreshold")]
        [InlineData("js", "/* bounceTreshold */")]
        [InlineData("boo", "# bounceTreshold")]
        public void UpdatesCodeOnly(string language, string comment)
        {
            // Each run gets a fresh temp directory, because the relative file names resolve
            // against it.
            Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
            // Holds a char literal, a string, a longer identifier and a comment, all of which must
            // come out unchanged.
            var script = " = 'bounceTreshold' + \"sleepVelocity\" + bounceTresholds; " + comment;
            File.WriteAllText("a." + language, "AnimationInfo i = Physics.bounceTreshold + Physics.sleepVelocity" + script);
            File.WriteAllText("b." + language, "x = 0x1F");
            File.WriteAllLines("rsp", new[] { "-r:'" + typeof(UnityEngine.Physics).Assembly.Location + "'", "-define:DEBUG", "a." + language, "b." + language });

            Assert.Equal(0, Run(language, ".", "out", "rsp"));
            Assert.Equal("AnimatorClipInfo i = Physics.bounceThreshold + Physics.sleepThreshold" + script, File.ReadAllText("out/a." + language));
            // b contains no configured name, so it is not written.
            Assert.False(File.Exists("out/b." + language));
            // Naming the response file itself as the output directory must fail with -2.
            Assert.Equal(-2, Run(language, ".", "rsp", "rsp"));
            Assert.Equal(-1, Run(language, ".", "out"));
        }
    }
}
