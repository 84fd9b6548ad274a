using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh player: the engine, the stand-ins' and the scripts' statics are reset,
/// and PlayerPrefs and files go to a new temporary folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// A new Guid per instance gives every test an empty folder, so the PlayerPrefs file under it
	/// starts out missing.
	/// </summary>
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Engine.Reset();
		Directory.CreateDirectory(folder);
		foreach (Type type in typeof(LoadData).Assembly.GetTypes().Concat(typeof(Engine).Assembly.GetTypes()))
		{
			if (type.Namespace != null && type.Namespace.StartsWith("UnityEngine")) continue;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				// Constants cannot be written, and fields of open generic types have no value to
				// read.
				if (f.IsLiteral || type.ContainsGenericParameters) continue;
				// A readonly list cannot be replaced, so it is emptied. Every writable field is
				// set to its type's default, such as 0, false, null or a zeroed struct. Readonly
				// fields that are not lists are kept as they are.
				if (f.GetValue(null) is IList list && f.IsInitOnly) list.Clear();
				else if (!f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
		}
		// PlayerPrefs reloads whenever this path changes, so values saved by an earlier test are
		// not seen here.
		Application.persistentDataPath = folder;
		// A fixed seed makes every random pick the same on every run.
		UnityEngine.Random.InitState(7);
	}

	public void Dispose() => Directory.Delete(folder, true);

	/// <summary>Starts the game as a player would: scene 0, whose profile opens the menu.</summary>
	protected static PlayfabFacebookAuthExample StartGame()
	{
		Scenes.Install();
		SceneManager.LoadScene(0);
		// LoadScene only queues the index, so the engine must run before scene 0 and whatever it
		// opens exist.
		Engine.Run(0.1f);
		return UnityEngine.Object.FindObjectOfType<PlayfabFacebookAuthExample>();
	}

	protected static void Online(string facebookId = "1001", string name = "Sam")
	{
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// Passing null as the id leaves the network reachable but signs no Facebook user in.
		if (facebookId != null) Facebook.Unity.FB.SetStandInUser(facebookId, name);
	}

	protected static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
	{
		GameObject go = Scenes.Make(name, parent, tag);
		// The object is deactivated before any component is added, which is why Sleeping's
		// component has not woken yet.
		go.SetActive(active);
		return go;
	}

	/// <summary>An inactive GameObject holding T, whose fields are set before it wakes.</summary>
	protected static T Sleeping<T>(string name, GameObject parent = null, string tag = "Untagged") where T : Component =>
		Obj(name, parent, tag, false).AddComponent<T>();

	protected static T With<T>(GameObject go) where T : Component => go.AddComponent<T>();
	protected static Text Label(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

	protected static GameObject Box(string name, Vector3 position, string tag = "Untagged", bool trigger = false)
	{
		GameObject go = Obj(name, null, tag);
		go.transform.position = position;
		// The collider is a unit box centred on the given position.
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		return go;
	}

	protected static void NoExceptions() =>
		Assert.DoesNotContain(UnityEngine.Debug.messages, m => m.StartsWith("Exception") || m.StartsWith("Error"));
}
