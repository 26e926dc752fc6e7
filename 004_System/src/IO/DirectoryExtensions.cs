/*
 * File-system helpers on DirectoryInfo for emptying a tree, removing files by age or by a
 * ".delete" extension, copying a tree, and resolving child paths. Recursive methods descend into
 * each subdirectory before handling the files of the current one. GetSubDirectory creates any
 * folder it returns, which CopyTo depends on to build the destination tree.
 */
namespace System.IO
{
    using Collections.Generic;

    public static class DirectoryExtensions
    {
        public static void Clear(this DirectoryInfo dir)
        {
            // Delete files in the sub directories.
            foreach (var sd in dir.GetDirectories())
            {
                // Each subdirectory is emptied first because DirectoryInfo.Delete() without the
                // recursive flag needs an empty folder; the top directory itself is kept.
                sd.Clear();
                sd.Delete();
            }
            // Delete files in the current directory.
            foreach (var fi in dir.GetFiles())
            {
                fi.Delete();
            }
        }

        public static void ClearFiles(this DirectoryInfo dir, DateTime timebefore)
        {
            // Only files directly in this folder are checked; subdirectories are left alone.
            foreach (var fi in dir.GetFiles())
            {
                if (fi.LastAccessTime < timebefore)
                {
                    fi.Delete();
                }
            }
        }

        public static void ClearUpdatedFiles(this DirectoryInfo dir)
        {
            // Delete files in the sub directories.
            foreach (var sd in dir.GetDirectories())
            {
                sd.ClearUpdatedFiles();
            }
            // Delete files in the current directory that have an extension of "*.delete".
            foreach (var fi in dir.GetFiles("*.delete"))
            {
                // The extension is compared again case-insensitively so only exact ".delete" files
                // are removed; a file that cannot be deleted is skipped and stays.
                if (fi.Extension.ToLower() == ".delete")
                {
                    try
                    {
                        fi.Delete();
                    }
                    catch
                    { }
                }
            }
        }

        public static void CopyTo(this DirectoryInfo source, DirectoryInfo dest)
        {
            // copy the sub directories.
            foreach (var sd in source.GetDirectories())
            {
                // The destination subfolder is created if it does not exist yet, before its
                // contents are copied into it.
                var newd = dest.GetSubDirectory(sd.Name);
                sd.CopyTo(newd);
            }
            // copy the files in the current directory
            foreach (var fi in source.GetFiles())
            {
                fi.CopyToDirectory(dest);
            }
        }

        public static DirectoryInfo GetSubDirectory(this DirectoryInfo dir, params string[] more)
        {
            var parms = new List<string> { dir.FullName };
            parms.AddRange(more);
            var d = new DirectoryInfo(Path.Combine(parms.ToArray()));
            // Any missing folders along the combined path are created, so the returned directory
            // always exists.
            if (!d.Exists) d.Create();
            return d;
        }

        public static bool Contains(this DirectoryInfo dir, string name)
        {
            // Checks only for a file; a subdirectory with that name gives false.
            return dir.GetFileInfo(name).Exists;
        }

        public static FileInfo GetFileInfo(this DirectoryInfo dir, string name)
        {
            return new FileInfo(Path.Combine(dir.FullName, name));
        }
    }
}
