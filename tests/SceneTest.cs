using System;
using System.IO;
using UnityEngine;
using Xunit;

// Facade, prefs and static fields are shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from cleared prefs on a newly built scene.
public abstract class SceneTest
{
	protected readonly Scene s;

	protected SceneTest()
	{
		// Cleared before the build, so the new scene starts from default settings, scores and
		// gold.
		PlayerPrefs.DeleteAll();
		s = Scene.Build();
	}

	protected static bool Shown(Component root, string path) { return root.transform.Find(path).gameObject.active; }

	protected static string Output(Action act)
	{
		var old = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try {
			act();
		} finally {
			Console.SetOut(old);
		}
		return output.ToString();
	}
}
