/*
 * Keeps a list of ConnectorSpine entries. Init copies each SkeletonAnimation's data asset, first
 * atlas and skeleton JSON into its entry, and Reconnect writes them back, rebuilding the atlas
 * list with that single atlas. An entry that throws is logged by its index and skipped, and the
 * success message is logged either way.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReconnectSpine : MonoBehaviour
{
	// All of Component
	public List<ConnectorSpine> connectors = new List<ConnectorSpine>();

	public void Init()
	{
		for (int i = 0; i < connectors.Count; ++i)
		{
			try
			{
				connectors[i].skeletonDataAsset = connectors[i].skeletonAnimation.skeletonDataAsset;
				connectors[i].atlasAsset = connectors[i].skeletonDataAsset.atlasAssets[0];
				connectors[i].skeletonJSON = connectors[i].skeletonDataAsset.skeletonJSON;
			}
			catch
			{
				Debug.Log("[" + i + "] : Error.");
			}
		}
		Debug.Log("Success Init !");
	}

	public void Reconnect()
	{
		for (int i = 0; i < connectors.Count; ++i)
		{
			try
			{
				connectors[i].skeletonDataAsset.atlasAssets = new AtlasAsset [1];
				connectors[i].skeletonDataAsset.atlasAssets[0] = connectors[i].atlasAsset;
				connectors[i].skeletonDataAsset.skeletonJSON = connectors[i].skeletonJSON;
				connectors[i].skeletonAnimation.skeletonDataAsset = connectors[i].skeletonDataAsset;
			}
			catch
			{
				Debug.Log("[" + i + "] : Error.");
			}
		}
		Debug.Log("Success Reconnect !");
	}

	// Clear unnecessary connector
	public void Clear()
	{
		// Restarts the scan after every removal and stops once a full pass finds no null entry.
		while (true)
		{
			bool IsComplete = true;

			for (int i = 0; i < connectors.Count; ++i)
			{
				if (connectors[i] == null)
				{
					connectors.RemoveAt(i);
					IsComplete = false;
					break;
				}
			}

			if (IsComplete)
				break;
		}

		Debug.Log("Success Clear !");
	}
}
