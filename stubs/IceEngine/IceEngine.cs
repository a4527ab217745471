// Stand-in for the IceEngine framework: the notification Facade, the sound manager, the object
// pool, time formatting, the item container and the sprite-animation helper the game calls.
// Sounds are not played: the sound manager prints what it would play and at what volume.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IceEngine.Interfaces
{
	public interface IFacade
	{
		void SendNotification(string notificationName, object body = null);
	}
}

namespace IceEngine.Patterns
{
	public class Facade : Interfaces.IFacade
	{
		public static readonly Facade Instance = new Facade();
		internal readonly Dictionary<string, List<Action<object>>> handlers = new Dictionary<string, List<Action<object>>>();

		public void RegisterHandler(string notificationName, Action<object> handler)
		{
			if (!handlers.ContainsKey(notificationName)) handlers[notificationName] = new List<Action<object>>();
			handlers[notificationName].Add(handler);
		}

		public void SendNotification(string notificationName, object body = null)
		{
			Debug.Log("notification " + notificationName + (body == null ? "" : " " + body));
			if (handlers.TryGetValue(notificationName, out var list)) {
				foreach (var handler in list.ToArray()) handler(body);
			}
		}
	}
}

namespace IceEngine.Audio
{
	public class IceSoundManager : MonoBehaviour
	{
		private readonly Dictionary<string, float> volumes = new Dictionary<string, float>();

		void Awake()
		{
			Patterns.Facade.Instance.RegisterHandler("playSound",
				sound => Debug.Log("sound " + sound + " at volume " + GetChannelVolume("Sound")));
		}

		public void SetChannelVolume(string channel, float volume) { volumes[channel] = volume; }
		public float GetChannelVolume(string channel) { return volumes.GetValueOrDefault(channel, 1f); }
	}
}

namespace IceEngine.Utils
{
	// Objects waiting for reuse, by key; an object is kept once however often it is added.
	public static class SafeObjPool<T> where T : class
	{
		private static readonly Dictionary<int, List<T>> pool = new Dictionary<int, List<T>>();

		public static void Add(int key, T obj)
		{
			if (!pool.ContainsKey(key)) pool[key] = new List<T>();
			if (!pool[key].Contains(obj)) pool[key].Add(obj);
		}

		public static T Get(int key)
		{
			if (!pool.TryGetValue(key, out var list) || list.Count == 0) return null;
			var obj = list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
			return obj;
		}
	}

	public static class TimeUtil
	{
		// mm:ss, or hh:mm:ss with showHours, then digits of the second: 83456, 2 -> 01:23.45
		public static string FormatMilliSecondsToString(long milliSeconds, int digits, bool showHours)
		{
			long seconds = milliSeconds / 1000, minutes = seconds / 60;
			string text = showHours ? $"{minutes / 60:D2}:{minutes % 60:D2}:{seconds % 60:D2}" : $"{minutes:D2}:{seconds % 60:D2}";
			if (digits <= 0) return text;
			return text + "." + (milliSeconds % 1000 / (long)Math.Pow(10, 3 - digits)).ToString("D" + digits);
		}
	}
}

namespace IceEngine.Anime
{
	public static class SpriteAnimationExtensions
	{
		public static void gotoAndStop(this UISpriteAnimation animation, int frame)
		{
			animation.frameIndex = frame;
			animation.enabled = false;
		}
	}
}

// Sight.cs opens this namespace and uses nothing of it.
namespace IceEngine.DB { internal class Unused { } }

// Lays its children out in a column; they are its Items.
public class IceItemContainer : MonoBehaviour
{
	public float cellHeight = 60;
	public List<Transform> Items { get { return new List<Transform>(transform.children); } }

	public void Reposition()
	{
		for (int i = 0; i < transform.children.Count; i++) transform.children[i].localPosition = new Vector3(0, -i * cellHeight, 0);
	}
}
