using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Gives each test an empty world and its own save folder.
/// </summary>
public abstract class TestBase : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "cage-tests", Guid.NewGuid().ToString("N"));

    protected TestBase()
    {
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", dataPath);
        Host.Reset();
    }

    public virtual void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }
}
