/*
 * Builds a rename map from a compiled assembly. Each exported type or public member whose Obsolete
 * message holds "(UnityUpgradable) -> Name" maps from its full name to Name in the same scope.
 * MembersOf produces the full names, and the validator also uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace APIUpdater.Framework.Configuration
{
    public class ObsoleteAttributeBasedConfigurationFactory
    {
        public ObsoleteAttributeBasedConfigurationFactory(string assemblyPath)
        {
            foreach (var member in MembersOf(assemblyPath))
            {
                var upgrade = Regex.Match(member.Value.GetCustomAttribute<ObsoleteAttribute>()?.Message ?? "", @"\(UnityUpgradable\) -> (\w+)");
                if (upgrade.Success)
                    Configuraton[member.Key] = member.Key.Substring(0, member.Key.LastIndexOf('.') + 1) + upgrade.Groups[1].Value;
            }
        }

        public ConfigurationProviderAggregator Configuraton { get; } = new ConfigurationProviderAggregator();

        public static IEnumerable<KeyValuePair<string, MemberInfo>> MembersOf(string assemblyPath)
        {
            var types = Assembly.LoadFrom(assemblyPath).GetExportedTypes();
            return types.Concat(types.SelectMany(type => type.GetMembers()))
                .Select(member => KeyValuePair.Create((member.DeclaringType?.FullName ?? ((Type)member).Namespace) + "." + member.Name, member));
        }
    }
}
