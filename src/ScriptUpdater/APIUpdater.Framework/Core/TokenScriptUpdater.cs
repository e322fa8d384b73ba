/*
 * Renames identifiers by the last part of their name. Each configured entry is cut to the text
 * after its final dot, one regex scans each source, and each word token found in the map is
 * swapped. Only sources whose text changed are returned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using APIUpdater.Framework.Configuration;

namespace APIUpdater.Framework.Core
{
    // Comments and literals, matched before words, come out unchanged.
    public abstract class TokenScriptUpdater : IScriptUpdater
    {
        protected const string CommentsAndLiterals = @"//.*|/\*[\s\S]*?\*/|""(\\.|[^""\\])*""|'(\\.|[^'\\])*'";

        private readonly Dictionary<string, string> renames = new Dictionary<string, string>();
        private readonly Regex tokens;

        protected TokenScriptUpdater(IConfigurationProvider configuration, string commentsAndLiterals)
        {
            foreach (var entry in configuration)
                renames[LastPart(entry.Key)] = LastPart(entry.Value);
            tokens = new Regex(commentsAndLiterals + @"|\w+");
        }

        public IEnumerable<SourceFile> Update(SourceFile[] sources, IEnumerable<string> defines, IEnumerable<string> references)
        {
            return sources.Select(source => source with { Contents = tokens.Replace(source.Contents, token => renames.GetValueOrDefault(token.Value, token.Value)) })
                .Where((source, i) => source != sources[i]).ToArray();
        }

        private static string LastPart(string fullName)
        {
            return fullName.Substring(fullName.LastIndexOf('.') + 1);
        }
    }
}
