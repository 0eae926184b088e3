using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A group of scenes that are loaded from bundles. Bundles of an "always" group stay buffered, so their
/// scene is added at once; any other bundle is fetched first and its scene added in the next updateBundleLoading.
/// Unloading is done by the callers (WbGameManager.unloadBundle).
/// </summary>
public class WbBundleBuffer
{
	private List<string> bundleNames;
	private bool alwaysBuffered;
	private List<string> bundlesToLoad = new List<string>();

	public WbBundleBuffer(string[] sceneNames, bool alwaysBuffered)
	{
		this.bundleNames = new List<string>(sceneNames);
		this.alwaysBuffered = alwaysBuffered;
	}

	public bool containsBundle(string sceneName)
	{
		return bundleNames.Contains(sceneName);
	}

	public void loadBundle(string sceneName)
	{
		if (alwaysBuffered)
		{
			WbMessageConsole.printMessage("Lade Szene aus Bundle: " + sceneName, WbMessageType.Info);
			Application.LoadLevelAdditive(sceneName);
		}
		else
		{
			bundlesToLoad.Add(sceneName);
		}
	}

	/// <summary>Adds the scenes of the bundles fetched since the last call.</summary>
	public void updateBundleLoading()
	{
		foreach (string sceneName in bundlesToLoad)
		{
			WbMessageConsole.printMessage("Lade Szene aus Bundle: " + sceneName, WbMessageType.Info);
			Application.LoadLevelAdditive(sceneName);
		}
		bundlesToLoad.Clear();
	}
}
