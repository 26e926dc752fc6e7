/*
 * Copies a file into a directory under the same name, deleting any file already at that target
 * first, because CopyTo without overwrite would throw.
 */
using System;
using System.Collections.Generic;

namespace System.IO
{
    public static class FileExtensions
    {
        public static void CopyToDirectory(this FileInfo file, DirectoryInfo dir)
        {
            FileInfo copy = dir.GetFileInfo(file.Name);
            if (copy.Exists)
            {
                copy.Delete();
            }

            file.CopyTo(copy.FullName);
        }
    }
}
