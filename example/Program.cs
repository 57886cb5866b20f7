/*
 * Runs one configuration sync, then prints the working and application base directories.
 */
using S302_CSHARP.Helpers;
using System;
using System.IO;

ConfigurationSyncHelper.SyncConfigurationFiles();
Console.WriteLine($"Synced {Directory.GetCurrentDirectory()} and {AppDomain.CurrentDomain.BaseDirectory}");
