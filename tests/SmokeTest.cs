// Smoke test: the host boots into the menu and `screen` shows it.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SmokeTest
{
	[Fact]
	public void BootShowsTheMenu()
	{
		Engine.Reset();
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		HostApp.Boot();
		string screen = HostApp.Run("screen");
		Assert.Contains("scene: Menu", screen);
		Assert.Contains("windows: Start window", screen);
		Assert.Contains("Play Label: \"Play\"", screen);
	}
}
