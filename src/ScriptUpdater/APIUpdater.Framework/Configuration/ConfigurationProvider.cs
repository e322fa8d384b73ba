/*
 * Holds maps from an old full name to its replacement. An aggregator merges any number of
 * providers into one dictionary, and DefaultConfiguration supplies a built-in one-entry map.
 */
using System.Collections.Generic;
using System.Linq;

namespace APIUpdater.Framework.Configuration
{
    // Maps each upgradable full name to the one that replaces it.
    public interface IConfigurationProvider : IReadOnlyDictionary<string, string>
    {
    }

    public enum APIUpdaterType
    {
        Source
    }

    public class ConfigurationProviderAggregator : Dictionary<string, string>, IConfigurationProvider
    {
        public ConfigurationProviderAggregator(params IConfigurationProvider[] providers)
        {
            // When a key appears in several providers, the value from the last provider is kept.
            foreach (var entry in providers.SelectMany(provider => provider))
                this[entry.Key] = entry.Value;
        }

        public APIUpdaterType Target { get; set; }
    }

    public static class DefaultConfiguration
    {
        public static IConfigurationProvider Provider { get; } = new ConfigurationProviderAggregator
        {
            { "UnityEngine.Physics.sleepVelocity", "UnityEngine.Physics.sleepThreshold" }
        };
    }
}
