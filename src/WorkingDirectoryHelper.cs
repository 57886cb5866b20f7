/*
 * Resolves file names against the process's current directory, which is read anew on each call.
 */
using System.IO;

namespace S302_CSHARP.Configuration;

/// <summary>
/// 工作目录助手
/// </summary>
public static class WorkingDirectoryHelper
{
    /// <summary>
    /// 获取工作目录（当前目录）中文件的路径
    /// </summary>
    public static string GetFilePath(string fileName)
    {
        // A rooted fileName makes Path.Combine return it unchanged.
        return Path.Combine(Directory.GetCurrentDirectory(), fileName);
    }
}
