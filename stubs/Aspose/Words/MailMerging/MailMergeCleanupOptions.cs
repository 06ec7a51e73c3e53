// Stand-in for Aspose.Words.MailMerging.MailMergeCleanupOptions (served only with a paid licence).
using System;

namespace Aspose.Words.MailMerging
{
    [Flags]
    public enum MailMergeCleanupOptions
    {
        None = 0,
        RemoveUnusedRegions = 1
    }
}
