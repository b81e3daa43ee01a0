/*
 * Static state for caching one SystemInfo shared by all callers: an expiry time, a five-minute
 * duration, a lock object and an access count.
 */
using System;
using System.Management;

namespace SuperDOMSeries.LicenseChecker.Impl;

public class CachedSystemInfo
{
	private static SystemInfo _cachedInfo;
    private static DateTime _cacheExpiry;
    private static readonly TimeSpan CacheDuration = TimeSpan.FromMinutes(5);
    private static readonly object _lockObject = new object();
    private static int _accessCount;
}
