using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Marathon;

namespace Play
{
	/// <summary>
	/// Does the engine's part for the game: starts it (prefabs, clip events, scene layout, boot
	/// scene), and turns commands (taps, keys, time) into calls, as play's stdin and the tests use it.
	/// </summary>
	public static class Host
	{
		/// <summary>The game server (config, coupons) WebClientCenter talks to.</summary>
		public static string ServerUrl = "http://127.0.0.1:8080";

		static bool started;

		/// <summary>
		/// Starts the game with its save in dataDir (null: the default) against the server at
		/// serverUrl (null: $GAME_SERVER_URL, else http://127.0.0.1:8080); runs the boot scene, which
		/// loads the game scene, and a few frames. Returns what was printed.
		/// </summary>
		public static string Start(string dataDir, string serverUrl)
		{
			return Capture(() =>
			{
				if (started)
					StartOver();
				started = true;
				if (dataDir != null)
					Application.persistentDataPath = dataDir;
				ServerUrl = serverUrl ?? Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8080";
				// 32 frames a second: float sums of the step are exact, and never land exactly on the
				// GameoverPanel tally's 0.4 s / 0.6 s (at 1/30 s, twelve steps make exactly 0.4f, and
				// its "== time" reset restarts the tally for ever; a real frame time never lands there).
				EngineHost.FrameStep = 1f / 32f;
				Clips.Register();
				Scene.RegisterPrefabs();
				EngineHost.SceneLayout = Scene.Layout;
				EngineHost.LoadLevel(0);
				for (int i = 0; i < 5; i++)
					EngineHost.Step();
			});
		}

		// A second start in one process: the scene goes, and so do the singletons, as in a new process.
		static void StartOver()
		{
			EngineHost.Reset();
			foreach (Assembly a in new[] { typeof(UIController).Assembly, typeof(GameObject).Assembly })
				foreach (Type t in a.GetTypes())
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
						if (!t.ContainsGenericParameters && !f.IsInitOnly && f.FieldType == t && (f.Name == "instance" || f.Name == "_Instance"))
							f.SetValue(null, null);
			foreach (Type t in typeof(UIController).Assembly.GetTypes())
				if (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>))
					t.BaseType.GetField("_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}

		/// <summary>The n-th live component of type T in the scene (active or not), in creation order.</summary>
		public static T Find<T>(int n = 0) where T : Component
		{
			return (T)FindComponent(typeof(T), n);
		}

		static Component FindComponent(Type type, int n)
		{
			foreach (GameObject go in EngineHost.SceneObjects)
				foreach (Component c in go.GetComponents<Component>())
					if (type.IsInstanceOfType(c) && n-- == 0)
						return c;
			return null;
		}

		/// <summary>Runs one command and returns what it printed (its output and the game's log).</summary>
		public static string Run(string command)
		{
			return Capture(() => Execute(Tokens(command)));
		}

		static string Capture(Action action)
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				action();
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
				Console.WriteLine("    " + (e.StackTrace ?? "").Split('\n')[0].Trim());
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString();
		}

		// ---- commands ----

		static void Execute(List<string> t)
		{
			if (t.Count == 0)
				return;
			switch (t[0])
			{
				case "call":
					Need(t, 3);
					Call(Target(t[1]), t[2], t.Skip(3).ToArray());
					EngineHost.Step();
					break;
				case "set":
				case "text":
					Need(t, 4);
					Set(Target(t[1]), t[2], string.Join(" ", t.Skip(3)));
					EngineHost.Step();
					break;
				case "key":
					Need(t, 2);
					EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), t[1], true));
					EngineHost.Step();
					break;
				case "click":
					Need(t, 3);
					EngineHost.Click(new Vector3(Number(t[1]), Number(t[2]), 0));
					EngineHost.Step();
					break;
				case "wait":
					Need(t, 2);
					EngineHost.Advance(Number(t[1]));
					break;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine("error: unknown command " + t[0] + " (call, set, text, key, click, wait, show)");
					break;
			}
		}

		static void Need(List<string> t, int count)
		{
			if (t.Count < count)
				throw new ArgumentException(t[0] + " needs " + (count - 1) + " arguments");
		}

		static float Number(string s)
		{
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		// Words; "double quotes" keep spaces.
		static List<string> Tokens(string line)
		{
			List<string> tokens = new List<string>();
			StringBuilder word = null;
			bool quoted = false;
			foreach (char ch in line.Trim())
			{
				if (ch == '"')
				{
					quoted = !quoted;
					word = word ?? new StringBuilder();
				}
				else if (char.IsWhiteSpace(ch) && !quoted)
				{
					if (word != null)
						tokens.Add(word.ToString());
					word = null;
				}
				else
					(word = word ?? new StringBuilder()).Append(ch);
			}
			if (word != null)
				tokens.Add(word.ToString());
			return tokens;
		}

		// "Type", "Type#n", then ".field" steps: a component, a GameObject or any field value.
		static object Target(string spec)
		{
			string[] path = spec.Split('.');
			string[] head = path[0].Split('#');
			Type type = ComponentType(head[0]);
			int n = head.Length > 1 ? int.Parse(head[1]) : 0;
			object target = FindComponent(type, n);
			if (target == null)
				throw new ArgumentException("no " + head[0] + " #" + n + " in the scene");
			for (int i = 1; i < path.Length; i++)
				target = Member(target, path[i]).Get(target);
			return target;
		}

		static Type ComponentType(string name)
		{
			foreach (Assembly a in new[] { typeof(UIController).Assembly, typeof(GameObject).Assembly, typeof(Host).Assembly })
				foreach (Type t in a.GetTypes())
					if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))
						return t;
			throw new ArgumentException("no component type " + name);
		}

		// A button's handler on the target; what the component lacks (SetActive) is asked of its GameObject.
		static void Call(object target, string method, string[] args)
		{
			foreach (object on in new[] { target, (target as Component) != null ? ((Component)target).gameObject : null })
			{
				if (on == null)
					continue;
				foreach (MethodInfo m in on.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name != method || ps.Length != args.Length)
						continue;
					object[] values = new object[ps.Length];
					for (int i = 0; i < ps.Length; i++)
						values[i] = Parse(args[i], ps[i].ParameterType);
					object result = m.Invoke(on, values);
					if (m.ReturnType != typeof(void))
						Console.WriteLine("=> " + result);
					return;
				}
			}
			throw new ArgumentException("no public method " + method + " with " + args.Length + " arguments on " + target.GetType().Name);
		}

		// A field or property along a dotted path; a Text or InputField at the end gets its text.
		static void Set(object target, string path, string value)
		{
			string[] steps = path.Split('.');
			for (int i = 0; i < steps.Length - 1; i++)
				target = Member(target, steps[i]).Get(target);
			Accessor last = Member(target, steps[steps.Length - 1]);
			if (typeof(Text).IsAssignableFrom(last.Type) || typeof(InputField).IsAssignableFrom(last.Type))
			{
				object widget = last.Get(target);
				Member(widget, "text").Set(widget, value);
			}
			else
				last.Set(target, Parse(value, last.Type));
		}

		class Accessor
		{
			public Type Type;
			public Func<object, object> Get;
			public Action<object, object> Set;
		}

		static Accessor Member(object target, string name)
		{
			if (target == null)
				throw new ArgumentException("no object to take " + name + " from");
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			FieldInfo f = target.GetType().GetField(name, flags);
			if (f != null)
				return new Accessor { Type = f.FieldType, Get = f.GetValue, Set = f.SetValue };
			PropertyInfo p = target.GetType().GetProperty(name, flags);
			if (p != null)
				return new Accessor { Type = p.PropertyType, Get = p.GetValue, Set = p.SetValue };
			throw new ArgumentException(target.GetType().Name + " has no " + name);
		}

		static object Parse(string s, Type type)
		{
			if (type == typeof(string))
				return s;
			if (s == "null" && !type.IsValueType)
				return null;
			if (type.IsEnum)
				return Enum.Parse(type, s, true);
			return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
		}

		// ---- show ----

		/// <summary>
		/// What is on screen: each active panel (UIController's panels, the game's panel and view
		/// components, the alert) with its active texts and the buttons that are off, then the
		/// wallet and records, the round and the last alert.
		/// </summary>
		static void Show()
		{
			List<GameObject> panels = new List<GameObject>();
			UIController ui = Find<UIController>();
			if (ui != null)
				foreach (FieldInfo f in typeof(UIController).GetFields())
				{
					GameObject go = f.GetValue(ui) as GameObject ?? (f.GetValue(ui) is Component c && c ? c.gameObject : null);
					if (go && f.Name != "mainCanvas" && f.Name != "mainGround" && f.FieldType != typeof(GaugeController))
						panels.Add(go);
				}
			foreach (GameObject go in EngineHost.SceneObjects)
				if (go.GetComponents<MonoBehaviour>().Any(IsPanel) && !panels.Contains(go))
					panels.Add(go);
			panels = EngineHost.SceneObjects.Where(go => panels.Contains(go) && go.activeInHierarchy).ToList();

			Dictionary<GameObject, List<string>> lines = panels.ToDictionary(p => p, p => new List<string>());
			foreach (GameObject go in EngineHost.SceneObjects)
			{
				if (!go.activeInHierarchy)
					continue;
				GameObject panel = go;
				while (panel && !lines.ContainsKey(panel))
					panel = panel.transform.parent ? panel.transform.parent.gameObject : null;
				if (!panel)
					continue;
				// The name under the panel: "cell.text" when the widget sits deeper than a child.
				string name = go.name;
				for (Transform t = go.transform.parent; t && t.gameObject != panel; t = t.parent)
					name = t.name + "." + name;
				name = name.Replace("(Clone)", "");
				Text text = go.GetComponent<Text>();
				if (text != null && text.text.Length > 0)
					lines[panel].Add(name + ": " + text.text);
				InputField input = go.GetComponent<InputField>();
				if (input != null)
					lines[panel].Add(name + ": \"" + input.text + "\"");
				Selectable selectable = go.GetComponent<Selectable>();
				if (selectable != null && !selectable.interactable)
					lines[panel].Add(name + ": [off]");
			}
			foreach (GameObject panel in panels)
			{
				Console.WriteLine("[" + panel.name.Replace("(Clone)", "") + "]");
				foreach (string line in lines[panel])
					Console.WriteLine("  " + line.Replace("\n", " / "));
			}

			GameProperty p = Singleton<GameProperty>.Instance;
			Console.WriteLine("coins " + p.GetCoin() + ", rubies " + p.GetRubi() + ", tickets " + p.GetHeroDeathModeTicket()
				+ ", bombs " + p.GetHeroInstantBom() + ", lucky tickets " + p.GetLuckyTicket()
				+ ", best score " + p.GetBestScore() + ", best combo " + p.GetBestCombo());
			GameController gc = Find<GameController>();
			if (gc != null)
			{
				int birds = GameObject.FindGameObjectsWithTag(Tags.BIRD).Count(b => b.GetComponent<Bird>().status != Bird.STATUS.DIE);
				Console.WriteLine("game " + gc.gameStatus + (gc.isDeathMode ? " (death mode)" : "") + ", score " + gc.Score
					+ ", combo " + gc.Combo + ", bullets " + gc.BulletCount + "/" + gc.maxBullets + ", rage " + gc.RageScore
					+ ", time " + Mathf.Ceil(Mathf.Max(0f, gc.maxGameTime - gc.gameElapseTime)) + ", coins this round " + gc.acquiredCoin
					+ ", birds " + birds);
			}
			AlertView alert = Singleton<AlertViewController>.Instance.alertView;
			if (alert && alert.titleText.text.Length > 0)
				Console.WriteLine("alert: " + alert.titleText.text + (alert.gameObject.activeSelf ? " (open)" : " (closed)"));
		}

		static bool IsPanel(MonoBehaviour c)
		{
			Type t = c.GetType();
			// A part of a panel (a field's widget, named after the field) shows with its panel.
			return t.Assembly == typeof(UIController).Assembly
				&& (typeof(BackButtonSupportMonoBehaviour).IsAssignableFrom(t)
					|| (t.Name.EndsWith("Panel") || t.Name.EndsWith("View")) && c.name.StartsWith(t.Name));
		}
	}
}
