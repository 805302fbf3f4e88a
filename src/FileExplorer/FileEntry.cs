/*
 * Wraps a path that is made absolute once at construction, against the current directory if it is
 * relative.
 */
using System.IO;

namespace PCBS.FileExplorer;

public class FileEntry
{
    private readonly string m_path;

    public FileEntry(string path)
    {
        m_path = Path.GetFullPath(path);
    }

    public string GetFullPath()
    {
        return m_path;
    }
}
