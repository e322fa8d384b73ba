/*
 * Flags every rename entry whose target full name is not among the exported types and members of
 * the given assemblies. The list is computed once in the constructor, and IsValid returns true
 * only when the list is empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace APIUpdater.Framework.Configuration.Validator
{
    public class ConfigurationValidator
    {
        public ConfigurationValidator(IConfigurationProvider configuration, IEnumerable<string> assemblyPaths)
        {
            var names = assemblyPaths.SelectMany(ObsoleteAttributeBasedConfigurationFactory.MembersOf).Select(member => member.Key).ToHashSet();
            InvalidEntries = configuration.Where(entry => !names.Contains(entry.Value)).ToList();
        }

        public IEnumerable<KeyValuePair<string, string>> InvalidEntries { get; }

        public bool IsValid()
        {
            return !InvalidEntries.Any();
        }
    }
}
