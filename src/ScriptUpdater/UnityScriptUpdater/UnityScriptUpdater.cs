using APIUpdater.Framework.Configuration;
using APIUpdater.Framework.Core;

namespace UnityScriptUpdater
{
    /// <summary>
    /// UnityScript updater that uses the same comment and literal patterns as the C# updater.
    /// </summary>
    public class UnityScriptUpdater : TokenScriptUpdater
    {
        public UnityScriptUpdater(IConfigurationProvider configuration) : base(configuration, CommentsAndLiterals)
        {
        }
    }
}
