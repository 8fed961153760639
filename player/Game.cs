// The player's commands: wait, tap, key, pointer, dialog and screen, as a person would use them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Runs the player's text commands; targets are found by path or component type, and actions go
	/// through SendMessage or reflection.
	/// </summary>
	public class Game
	{
		/// <summary>
		/// Resets the host with the prefs file and seed before building the scene into it.
		/// </summary>
		public Game(string prefsPath, int seed)
		{
			Host.Reset(prefsPath, seed);
			Scene.Build();
		}

		public bool quit { get { return Host.quit; } }

		/// <summary>
		/// Blank lines and # lines do nothing; wait, screen and unknown words return without the
		/// one frame that the other commands run after acting.
		/// </summary>
		public void Do(string line)
		{
			string[] word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0 || word[0].StartsWith("#"))
				return;
			switch (word[0])
			{
				case "wait":
					Host.Frames(float.Parse(word[1], CultureInfo.InvariantCulture));
					return;
				case "tap":
					Tap(word[1], word[2], word.Length > 3 ? word[3] : null);
					break;
				case "key":
					// The word must name a KeyCode member as written, such as Escape; Enum.Parse
					// throws otherwise.
					Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), word[1]));
					break;
				case "pointer":
					Input.mousePosition = new Vector3(float.Parse(word[1], CultureInfo.InvariantCulture), float.Parse(word[2], CultureInfo.InvariantCulture), 0);
					break;
				case "dialog":
					AndroidDialog.Answer(word[1] == "yes" ? AndroidDialogResult.YES : AndroidDialogResult.NO);
					break;
				case "screen":
					Screen(word.Length > 1 ? word[1] : "UI Root/Camera");
					return;
				default:
					Console.WriteLine("unknown command: " + word[0]);
					return;
			}
			Host.Frame();
		}

		/// <summary>
		/// TARGET is a name or path (from a root, else from UI Root/Camera), or Type#n[/path]: the
		/// n-th (from 0) active component of that type, or its child at path.
		/// </summary>
		static GameObject Target(string target)
		{
			// Without #, the full path is tried first and then the same path under UI Root/Camera.
			if (!target.Contains("#"))
				return GameObject.Find(target) ?? GameObject.Find("UI Root/Camera/" + target);
			string[] part = target.Split('#');
			string[] rest = part[1].Split(new[] { '/' }, 2);
			// For CUnitBtn#2/Label, part[0] is CUnitBtn and rest is 2 and Label, so the third live
			// CUnitBtn is picked; ElementAtOrDefault gives null when there are fewer.
			Component c = Host.Live().Where(x => x.GetType().Name == part[0]).ElementAtOrDefault(int.Parse(rest[0]));
			if (c == null || rest.Length == 1)
				return c == null ? null : c.gameObject;
			// Each step takes the first active direct child of that name; a miss makes every later
			// step null.
			return rest[1].Split('/').Aggregate(c.gameObject, (g, name) => g == null ? null : Host.Walk(g).FirstOrDefault(x => x.transform.parent == g.transform && x.name == name && x.activeInHierarchy));
		}

		static void Tap(string target, string method, string arg)
		{
			GameObject obj = Target(target);
			if (obj == null)
			{
				Console.WriteLine("no such target: " + target);
				return;
			}
			UIButton button = obj.GetComponents<UIButton>().FirstOrDefault();
			if (button != null && !button.isEnabled)
			{
				Console.WriteLine("button off: " + target);
				return;
			}
			UICamera.hoveredObject = obj;
			// Toggles are set on, not flipped, so tapping one twice leaves it on.
			foreach (UIToggle toggle in obj.GetComponents<UIToggle>())
				toggle.value = true;
			if (!method.Contains("."))
			{
				// A bare method name goes by SendMessage with the argument as an int, or null when
				// none was given.
				obj.SendMessage(method, arg == null ? null : int.Parse(arg));
				return;
			}
			string[] part = method.Split('.');
			Component c = null;
			// For Type.Method, the nearest object from the target up through its parents with a
			// component of that type name wins, and any live one is the fallback.
			for (Transform t = obj.transform; t != null && c == null; t = t.parent)
				c = t.gameObject.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == part[0]);
			c = c ?? Host.Live().FirstOrDefault(x => x.GetType().Name == part[0]);
			MethodInfo m = c == null ? null : c.GetType().GetMethod(part[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null)
			{
				Console.WriteLine("no such method: " + method);
				return;
			}
			// Each parameter gets the same argument converted to its type; a method with no
			// parameters gets an empty array.
			object[] args = m.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
			m.Invoke(c, args);
		}

		/// <summary>
		/// Each active label's text, buttons that are off, sprites, toggles, sliders and played
		/// tweens, one a line with its path; a leaf with no widget is a bare path.
		/// </summary>
		static void Screen(string rootPath)
		{
			GameObject root = GameObject.Find(rootPath) ?? GameObject.Find("UI Root/Camera/" + rootPath);
			if (root == null)
				return;
			foreach (GameObject g in Host.Walk(root).Where(x => x.activeInHierarchy))
			{
				string path = g == root ? g.name : Path(g, root);
				List<string> shown = g.GetComponents<Component>().Select(Shown).Where(x => x != null).ToList();
				// A bare path marks only a leaf with no widget and nothing to show.
				if (shown.Count == 0 && g.transform.childCount == 0 && g.GetComponents<UIWidget>().Length == 0)
					Console.WriteLine(path);
				foreach (string line in shown)
					Console.WriteLine(path + ": " + line);
			}
		}

		static string Path(GameObject g, GameObject root)
		{
			// g must lie under root; for root/A/B the recursion stops at A and gives A/B.
			return g.transform.parent.gameObject == root ? g.name : Path(g.transform.parent.gameObject, root) + "/" + g.name;
		}

		static string Shown(Component c)
		{
			if (c is UILabel)
				return ((UILabel)c).text.Length == 0 ? null : ((UILabel)c).text.Replace(Environment.NewLine, " | ");
			if (c is UIButton)
			{
				UIButton b = (UIButton)c;
				List<string> shown = new List<string>();
				if (!b.isEnabled)
					shown.Add("button off");
				if (b.normalSprite != null)
					shown.Add("sprite " + b.normalSprite);
				return shown.Count == 0 ? null : string.Join(", ", shown);
			}
			if (c is UISprite)
				return ((UISprite)c).spriteName == null ? null : "sprite " + ((UISprite)c).spriteName;
			if (c is UI2DSprite)
				return ((UI2DSprite)c).sprite2D == null ? null : "sprite " + ((UI2DSprite)c).sprite2D.name;
			if (c is UIToggle)
				return "toggle " + (((UIToggle)c).value ? "on" : "off");
			if (c is UISlider)
				return "slider " + ((UISlider)c).value.ToString("0.00", CultureInfo.InvariantCulture);
			if (c is UITweener)
				return ((UITweener)c).played == null ? null : "tween " + ((UITweener)c).played;
			return null;
		}
	}
}
