/*
 * Rewrites script sources through a language-specific updater, or, when started with
 * --verify-config, checks the obsolete-attribute configuration of one assembly. On the normal
 * path, Main parses the response file named by the fourth argument and builds a configuration
 * provider from its UnityEngine.dll reference. It then picks an updater by the first argument and
 * runs it over the listed sources with the response file's defines and references. The updated
 * files are written under the third argument. Exit code 0 means success, and negative values
 * report bad arguments, invalid configuration entries or a failed save.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using APIUpdater.Framework.Configuration;
using APIUpdater.Framework.Configuration.Validator;
using APIUpdater.Framework.Core;
using APIUpdater.Framework.Util;
using BooUpdater;
using CSharpUpdater;
using UnityScriptUpdater;

namespace ScriptUpdater
{
    class Program
    {
        static int Main(string[] args)
        {
            // Verify mode is tested before the argument-count check, so it needs only the flag and
            // an assembly path, not four arguments.
            if (args.Length > 0 && args[0] == "--verify-config")
                return ValidateConfigurationFromAttributes(args);

            if (args.Length < 4)
            {
                Console.Error.WriteLine("Too few arguments provided to ScriptUpdater. Expected 4 (source extension, unity editor path, output path and response file) got {0} ({1})", args.Length, String.Join(",", args));
                return -1;
            }

            // Arguments are positional: 0 is the language extension, 1 the Unity data path, 2 the
            // output path and 3 the response file.
            var file = CompilerResponseFileParser.Parse(new StreamReader(args[3].Unquote()));
            var provider = ConfigurationProviderFor(file);
            var updater = ScriptUpdaterFor(args[0], provider);
            var output = args[2].Unquote();
            return UpdateLanguage(updater, file, args[1].Unquote(), output);
        }

        private static int ValidateConfigurationFromAttributes(string[] args)
        {
            var argsToCheck = args.Skip(1);
            // Nothing after the flag means no assembly was given, so usage is printed and -1
            // returned.
            if (argsToCheck.Count() == 0)
            {
                Console.WriteLine("Invalid arguments. Usage: ScriptUpdate --verify-config {path of assembly to check}");
                return -1;
            }
            var assemblyToVerify = argsToCheck.ElementAt(0);
            var factory = new ObsoleteAttributeBasedConfigurationFactory(assemblyToVerify);
            var validator = new ConfigurationValidator(factory.Configuraton, new[] {assemblyToVerify});
            if (validator.IsValid())
            {
                Console.WriteLine("configuration is OK!");
                return 0;
            }

            Console.WriteLine("{0} invalid configuration found:", validator.InvalidEntries.Count());
            // The current color is saved here and restored after the loop, so only the list of
            // invalid entries prints in yellow.
            var color = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.Yellow;
            foreach (var invalidEntry in validator.InvalidEntries)
            {
                Console.WriteLine(invalidEntry);
            }
            Console.ForegroundColor = color;
            // The exit code is the negated number of invalid entries, so three bad entries give
            // -3.
            return -validator.InvalidEntries.Count();
        }

        private static IScriptUpdater ScriptUpdaterFor(string targetLanguage, IConfigurationProvider configProvider)
        {
            // An unknown extension throws instead of returning an error code, and Main does not
            // catch it.
            switch (targetLanguage)
            {
                case "cs":
                    return new CSharpUpdater.CSharpUpdater(configProvider);
                case "js":
                    return new UnityScriptUpdater.UnityScriptUpdater(configProvider);
                case "boo":
                    return new BooUpdater.BooUpdater(configProvider);
                default:
                    throw new Exception(String.Format("Unsupported language speficied to script updater: {0}", targetLanguage));
            }
        }

        private static IConfigurationProvider ConfigurationProviderFor(CompilerResponseFile responseFile)
        {
            // Single throws unless exactly one reference ends with UnityEngine.dll. The test runs
            // on the unquoted path, so quoted entries still match.
            var unityEnginePath = responseFile.References.Single(assemblyPath => assemblyPath.Unquote().EndsWith("UnityEngine.dll")).Unquote();
            var factory = new ObsoleteAttributeBasedConfigurationFactory(unityEnginePath);
            // Joins the built-in default configuration with one read from UnityEngine's obsolete
            // attributes, and sets Target to source updating.
            return new ConfigurationProviderAggregator(DefaultConfiguration.Provider, factory.Configuraton)
            {
                Target = APIUpdaterType.Source
            };
        }

        private static int UpdateLanguage(IScriptUpdater updater, CompilerResponseFile responseFile, string unityDataPath, string outputPath = "")
        {
            // mscorlib and System from the Mono 2.0 profile under the data path are added to the
            // references passed to the updater.
            var additionalReferences = new[] {
                Path.Combine(unityDataPath, "Mono/lib/mono/2.0/mscorlib.dll"),
                Path.Combine(unityDataPath, "Mono/lib/mono/2.0/System.dll")
            };
            var sw = new Stopwatch();
            sw.Start();
            var result = updater.Update(responseFile.SourceFiles
                                        .Select(source => SourceFile.For(source.Unquote()))
                                        .ToArray(),
                                        responseFile.Defines,
                                        responseFile.References.Concat(additionalReferences).Select(ap => ap.Unquote()));
            sw.Stop();

            return SaveUpdatedSourcesAndReportTiming(result, outputPath, sw.ElapsedMilliseconds);
        }

        private static int SaveUpdatedSourcesAndReportTiming(IEnumerable<SourceFile> files, string outputPath, long timeToUpdate)
        {
            var saveWatch = new Stopwatch();
            saveWatch.Start();
            var result = SaveUpdatedSources(files, outputPath);
            saveWatch.Stop();

            // Timings are logged even when saving failed, because the save result is returned only
            // afterwards.
            LogTimings(timeToUpdate, saveWatch.ElapsedMilliseconds, files);
            return result;
        }

        private static void LogTimings(long timeToUpdate, long timeToSave, IEnumerable<SourceFile> output)
        {
            var n = output.Count();
            // With n of 1 the message says "file"; with 0 or 2 it says "files".
            var s = n > 1 ? "s" : "";
            Console.WriteLine("{0}ms to update / {1} to save ({2} file{3}).", timeToUpdate, timeToSave, n, s);
        }

        private static int SaveUpdatedSources(IEnumerable<SourceFile> output, string outputPath)
        {
            foreach (var sourceFile in output)
            {
                try
                {
                    sourceFile.Write(outputPath);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("unity.console:Error saving updated script: {0}", ex.Message);
                    // The first failed write ends the loop and returns -2. Files already written
                    // stay on disk, and later files are not written.
                    return -2;
                }
            }
            return 0;
        }
    }
}
