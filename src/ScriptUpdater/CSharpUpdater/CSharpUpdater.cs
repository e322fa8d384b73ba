using APIUpdater.Framework.Configuration;
using APIUpdater.Framework.Core;

namespace CSharpUpdater
{
    /// <summary>
    /// C# updater that uses only the shared comment and literal patterns, which are matched before
    /// words.
    /// </summary>
    public class CSharpUpdater : TokenScriptUpdater
    {
        public CSharpUpdater(IConfigurationProvider configuration) : base(configuration, CommentsAndLiterals)
        {
        }
    }
}
