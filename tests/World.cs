using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine and the game's statics as a new process has them, and
/// builds its scenes as Unity would load them: objects made inactive, fields set, then activated.
/// </summary>
public abstract class World : IDisposable
{
	protected static readonly string[] Skus = { "remove_ads", "unlock_all_guns", "unlock_all_levels", "coins_30000", "coins_75000", "coins_125000", "coins_420000", "coins_750000" };

	static List<(FieldInfo field, object value)> initialStatics;
	int buttons;

	protected World()
	{
		initialStatics ??= typeof(GameManager).Assembly.GetTypes()
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.IsGenericTypeDefinition)
			.Select(f => (f, f.GetValue(null))).ToList();
		Host.Reset();
		foreach ((FieldInfo field, object value) in initialStatics)
			field.SetValue(null, value);
	}

	public void Dispose()
	{
		Assert.Empty(Host.Exceptions);
	}

	protected static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	protected static GameObject Inactive(string name)
	{
		GameObject go = Obj(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>A GUITexture button on its own spot of the screen.</summary>
	protected GUITexture Button(string name, GameObject parent = null)
	{
		GUITexture button = Obj(name, parent).AddComponent<GUITexture>();
		button.transform.position = new Vector3(0.05f + 0.1f * (buttons % 10), 0.05f + 0.1f * (buttons / 10), 0);
		button.pixelInset = new Rect(-20, -20, 40, 40);
		buttons++;
		return button;
	}

	protected void Buttons(GameObject parent, params string[] names)
	{
		foreach (string name in names)
			Button(name, parent);
	}

	protected static GUIText Text(string name, GameObject parent) => Obj(name, parent).AddComponent<GUIText>();

	/// <summary>A finger down and up on the named button.</summary>
	protected static void Tap(string name)
	{
		GUITexture button = GameObject.Find(name).guiTexture;
		Vector3 at = button.transform.position;
		Vector2 centre = new Vector2(at.x * Screen.width + button.pixelInset.x + button.pixelInset.width / 2, at.y * Screen.height + button.pixelInset.y + button.pixelInset.height / 2);
		Host.Touch(centre, TouchPhase.Began);
		Host.Frame();
		Host.Touch(centre, TouchPhase.Ended);
		Host.Frame();
	}

	/// <summary>
	/// The first scene, as the example builds it. Offline it uses the bundled XML; given an XML
	/// address it is online, with the backup refused unless given too. Runs until the menu is asked for.
	/// </summary>
	protected static GameObject Boot(string xmlUrl = null, string backupUrl = null, Func<bool> until = null)
	{
		GameObject manager = Inactive("OBMENOAdsManager");
		manager.AddComponent<OBMENOAdsManager>();
		manager.AddComponent<GPlus>();
		manager.AddComponent<OBMENOInApps>().allSkus = Skus;
		manager.AddComponent<OBMENOInAppManager>();
		manager.SetActive(true);
		if (xmlUrl != null)
		{
			Host.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
			AdIDs.XML_Url = xmlUrl;
			AdIDs.Backup_XML_Url = backupUrl ?? LocalServer.Refused;
		}
		Assert.True(Host.RunUntil(until ?? (() => Host.LoadedScenes.Contains("Menu"))));
		return manager;
	}

	protected static OBMENOAdsManager Ads => OBMENOAdsManager.Instance;

	protected static T Private<T>(object target, string field) => (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
}
