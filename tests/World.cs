using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh world, its preferences in a folder of its own.
public class World : IDisposable
{
	protected readonly string dir = Directory.CreateTempSubdirectory().FullName;
	public World() { Host.Reset(dir); }
	public void Dispose() { Directory.Delete(dir, true); }
}
