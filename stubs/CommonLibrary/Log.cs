// Stands in for CommonLibrary's Log, which can't be had: written from its callers in src/.
using System;
using System.IO;
using CommonLibrary.BaseClasses;

/// <summary>
/// Appends exceptions to log.txt in the settings folder when their level reaches WriteLevel.
/// </summary>
public class Log
{
    public enum LogLevels
    {
        Debug,
        Error
    }

    public class LogSettings
    {
        public LogLevels WriteLevel { get; set; }
    }

    private static readonly Log instance = new Log();
    private readonly LogSettings settings = new LogSettings { WriteLevel = LogLevels.Error };

    public static Log GetInstance()
    {
        return instance;
    }

    public LogSettings GetSettings()
    {
        return settings;
    }

    public static void Write(Exception ex)
    {
        Write(ex, LogLevels.Error);
    }

    public static void Write(Exception ex, LogLevels level)
    {
        if (level < instance.settings.WriteLevel)
        {
            return;
        }

        // The worker thread and the UI thread may write at once.
        lock (instance)
        {
            Directory.CreateDirectory(SettingsFolder.Path);
            File.AppendAllText(Path.Combine(SettingsFolder.Path, "log.txt"),
                string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}", DateTime.Now, level, ex, Environment.NewLine));
        }
    }
}
