/*
 * Boo updater in which # comments and triple-quoted strings, tried before plain strings, also pass
 * through unchanged.
 */
using APIUpdater.Framework.Configuration;
using APIUpdater.Framework.Core;

namespace BooUpdater
{
    public class BooUpdater : TokenScriptUpdater
    {
        public BooUpdater(IConfigurationProvider configuration) : base(configuration, @"#.*|""""""[\s\S]*?""""""|" + CommentsAndLiterals)
        {
        }
    }
}
