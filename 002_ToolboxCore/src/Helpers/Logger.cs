/*
 * Writes timestamped, level-tagged lines to a log file named after LogFileName under the local
 * application data Temp folder, and drops messages below a set level. The writer opens on the
 * first kept message and closes on each flush, so the next message reopens the file in append
 * mode. Failures while opening or writing are swallowed, so logging does not throw to the caller.
 */
namespace Toolbox.Core.Helpers
{
  using System;
  using System.IO;
  using System.Security.Permissions;

  public class Logger : MarshalByRefObject
  {
    private StreamWriter _logFile;

    public LogLevels ApplicationLogLevel { get; set; } = LogLevels.Info;

    public string LogFileName { get; set; } = "Toolbox.Core";

    public void AppendToLog(string message, LogLevels logLevel = LogLevels.Debug, bool autoFlush = false)
    {
      // Compares LogLevels enum values: a message is kept only when its level is not below
      // ApplicationLogLevel, which starts as Info.
      if (logLevel < ApplicationLogLevel)
      {
        // Skip if log level is insignificant
        return;
      }

      try
      {
        if (_logFile == null)
        {
          // By default the file is Toolbox.Core.log.
          _logFile = File.AppendText(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Temp\" + LogFileName + ".log");
        }

        _logFile.WriteLine("{0} ({1}) - {2}", DateTime.Now.ToString("O"), logLevel, message);

        if (autoFlush)
        {
          FlushLog();
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Unlike AppendToLog, these wrappers flush by default, which closes the file after every
    /// message.
    /// </summary>
    public void Debug(string message, bool autoFlush = true)
    {
      AppendToLog(message, LogLevels.Debug, autoFlush);
    }

    public void Info(string message, bool autoFlush = true)
    {
      AppendToLog(message, LogLevels.Info, autoFlush);
    }

    public void Warn(string message, bool autoFlush = true)
    {
      AppendToLog(message, LogLevels.Warn, autoFlush);
    }

    public void Error(string message, bool autoFlush = true)
    {
      AppendToLog(message, LogLevels.Error, autoFlush);
    }

    public void Fatal(string message, bool autoFlush = true)
    {
      AppendToLog(message, LogLevels.Fatal, autoFlush);
    }

    /// <summary>
    /// Safely flushes the text from the log file to filesystem
    /// </summary>
    public void FlushLog()
    {
      try
      {
        if (_logFile == null)
        {
          return;
        }

        _logFile.Flush();
        _logFile.Close();
        _logFile = null;
      }
      catch
      {
      }
    }

    [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
    public override object InitializeLifetimeService()
    {
      // Never expire this object independently.
      return null;
    }
  }
}
