/*
 * Lazily lists every version file under a directory tree, by default skipping any that sit
 * directly in the root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LorbeBex.AssemblyManager
{
    public static class VersionXmlFinder
    {
        public static IEnumerable<string> EnumerateVersionXmlFiles(string rootSearchDirectory,
                                                                   bool isRootVersionXmlFileExcluded = true)
        {
            var files = Directory.EnumerateFiles(rootSearchDirectory, Resource.VERSION_FILE_NAME, SearchOption.AllDirectories)
                  .Where(f => (isRootVersionXmlFileExcluded) ? !string.Equals(Path.GetDirectoryName(f), rootSearchDirectory, StringComparison.OrdinalIgnoreCase) : true);
            return files;
        }
    }
}
