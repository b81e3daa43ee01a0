/*
 * Holds state for user notes grouped under long keys and indexed both by time and by price. It
 * also keeps file and backup paths, dirty and saving flags, a request queue with a worker signal,
 * and a change event.
 */
using System.Collections.Generic;
using NinjaTrader.Gui.Tools;

namespace NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries
{
public static partial class SuperDOMSeriesUtils
{
    public sealed class GlobalNotesManager
    {
        private static int _instanceCount;

        private int _instanceId;

        private string _notesFolder;

        private readonly string _notesFileName;

        private bool _isLoaded;

        private string _currentInstrument;

        private string _currentAccount;

        private const int MaxNoteLength = 280;

        private object _syncRoot;

        private Dictionary<long, SortedDictionary<System.DateTime, UserNote>> _notesByTime;

        /// <summary>
        /// SortedDictionary keeps each inner map ordered, so its notes enumerate by ascending time
        /// or ascending price.
        /// </summary>
        private Dictionary<long, SortedDictionary<double, UserNote>> _notesByPrice;

        private string _notesFilePath;

        private string _backupFilePath;

        private bool _isDirty;

        private bool _isSaving;

        /// <summary>
        /// An AutoResetEvent releases one waiting thread per Set and then resets itself.
        /// </summary>
        private System.Threading.AutoResetEvent _workSignal;

        private System.Threading.WaitHandle[] _waitHandles;

        private Queue<QueuedNoteRequest> _requestQueue;

        private bool _isWorkerRunning;

        private bool _stopRequested;
        /// <summary>
        /// Static like _instanceCount, so the count is shared by every instance.
        /// </summary>
        private static int _saveCounter;

        private LicenseChecker2 _licenseChecker;

        private System.EventHandler<NotesProChangedEventArgs> _notesChanged;

        private System.DateTime _lastSaveTime;

        private bool _isDisposed;

        private class QueuedNoteRequest
        {
            public int Kind;

            public object Key;

            public object Value;
        }
    }
}
}
