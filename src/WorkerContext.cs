/*
 * Holds one worker's id, connection profile and name, plus static counters, random generators and
 * default prefix and suffix strings that every instance shares.
 */
using System;

internal class WorkerContext
{
    private readonly int workerId;
    private readonly ConnectionProfile profile;
    private readonly string name;
    internal static int ProcessCounter;
    internal static int RetryCount;
    internal static int ErrorCount;
    private static readonly Random random;
    private static readonly Random backoffRandom;
    internal static readonly string DefaultPrefix;
    internal static readonly string DefaultSuffix;
}
