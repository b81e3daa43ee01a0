/*
 * Holds one text logger's state: enable, append, auto-flush and echo-to-output flags, a line
 * count, path parts, a TextWriter and a FileStream, a print delegate and an instance lock object.
 * Three static string-keyed dictionaries, created once and shared by every logger, pair keys with
 * lock objects, writers and int reference counts.
 */
using System.Collections.Generic;
using System.IO;
using NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries;

internal class FileLogger
{
  private bool isEnabled;
  private bool isOpen;
  private bool appendMode;
  private bool autoFlush;
  private bool printToOutput;
  private int lineCount;
  private string fileName;
  private TextWriter writer;
  private FileStream stream;
  private string directory;
  private string filePath;
  private string prefix;
  private string extension;
  private string dateFormat;
  private string lastMessage;
  private SuperDOMSeriesUtils.PrintDelegateType printDelegate;
  private object syncRoot;
  private static object staticLock = new object();
  private static Dictionary<string, object> fileLocks = new Dictionary<string, object>();
  private static Dictionary<string, TextWriter> sharedWriters = new Dictionary<string, TextWriter>();
  private static Dictionary<string, int> writerRefCounts = new Dictionary<string, int>();
}
