/*
 * Keeps three named files mirrored between the path returned by WorkingDirectoryHelper and the
 * application base directory. When a file exists in only one place, it is copied to the other.
 * When it exists in both, the copy with the later last-write time overwrites the older one. Each
 * file is handled on its own, and an exception on one is swallowed before the loop moves to the
 * next.
 */
using S302_CSHARP.Configuration;
using System;
using System.IO;

namespace S302_CSHARP.Helpers;

/// <summary>
/// 配置文件同步助手
/// 确保工作目录和应用目录的配置文件保持同步
/// </summary>
public static class ConfigurationSyncHelper
{
    /// <summary>
    /// 同步配置文件 - 确保工作目录和应用目录的配置文件保持一致
    /// </summary>
    public static void SyncConfigurationFiles()
    {
        // Each tuple holds the file name, its working-directory path and its app-directory path,
        // in that order.
        var filesToSync = new[]
        {
            ("S302_rules.ini", WorkingDirectoryHelper.GetFilePath("S302_rules.ini"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "S302_rules.ini")),
            ("S302.ini", WorkingDirectoryHelper.GetFilePath("S302.ini"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "S302.ini")),
            ("pac_user.txt", WorkingDirectoryHelper.GetFilePath("pac_user.txt"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pac_user.txt"))
        };

        foreach (var (fileName, workingDirPath, appDirPath) in filesToSync)
        {
            try
            {
                bool workingDirExists = File.Exists(workingDirPath);
                bool appDirExists = File.Exists(appDirPath);

                if (!workingDirExists && !appDirExists)
                {
                    continue;
                }

                // Overwrite is off because the destination was just found missing; if it appears
                // before the copy, File.Copy throws and the catch skips this file.
                if (workingDirExists && !appDirExists)
                {
                    // 工作目录存在，应用目录不存在 - 复制到应用目录
                    File.Copy(workingDirPath, appDirPath, overwrite: false);
                }
                else if (!workingDirExists && appDirExists)
                {
                    // 应用目录存在，工作目录不存在 - 复制到工作目录
                    File.Copy(appDirPath, workingDirPath, overwrite: false);
                }
                else if (workingDirExists && appDirExists)
                {
                    // 两个都存在，比较修改时间
                    var workingDirTime = File.GetLastWriteTime(workingDirPath);
                    var appDirTime = File.GetLastWriteTime(appDirPath);

                    // Equal timestamps leave both copies untouched, even if their contents differ.
                    // If the working copy was written at 10:05 and the app copy at 10:00, the
                    // working copy replaces the app copy.
                    if (workingDirTime > appDirTime)
                    {
                        // 工作目录更新 - 复制到应用目录
                        File.Copy(workingDirPath, appDirPath, overwrite: true);
                    }
                    else if (appDirTime > workingDirTime)
                    {
                        // 应用目录更新 - 复制到工作目录
                        File.Copy(appDirPath, workingDirPath, overwrite: true);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
