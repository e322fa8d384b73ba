/*
 * Rewrites a batch of sources, given the compilation's defines and references.
 */
using System.Collections.Generic;

namespace APIUpdater.Framework.Core
{
    public interface IScriptUpdater
    {
        IEnumerable<SourceFile> Update(SourceFile[] sources, IEnumerable<string> defines, IEnumerable<string> references);
    }
}
