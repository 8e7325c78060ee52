using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh player and builds the objects its scene would hold.</summary>
public abstract class SceneTest
{
	protected SceneTest () { Host.Reset (); }

	protected static GameObject Make (string name, GameObject parent = null)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	protected static void Near (float[] expected, params float[] actual)
	{
		Assert.Equal (expected.Length, actual.Length);
		for (int i = 0; i < expected.Length; i++)
			Assert.Equal (expected [i], actual [i], 4);
	}
}
