using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// One start of the player, as a person starts it, in a load context of its own so that the
	/// game's static state is new each time. Commands go in as typed; what it prints comes back.
	/// </summary>
	public class Play
	{
		class Context : AssemblyLoadContext
		{
			public Context() : base(true) { }

			protected override Assembly Load(AssemblyName name)
			{
				string file = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
				return new[] { "Player", "Game", "Stubs" }.Contains(name.Name) ? LoadFromAssemblyPath(file) : null;
			}
		}

		readonly Context context = new Context();
		readonly object game;
		public readonly string prefs;

		/// <summary>Starts on the prefs file, written first from "key=value" lines when given.</summary>
		public Play(string prefs = null, int seed = 0, params string[] save)
		{
			this.prefs = prefs ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
			if (save.Length > 0)
				File.WriteAllLines(this.prefs, save);
			game = Activator.CreateInstance(Type("Player.Game"), this.prefs, seed);
		}

		public Type Type(string name)
		{
			return new[] { "Player", "Game", "Stubs" }.Select(a => context.LoadFromAssemblyName(new AssemblyName(a)).GetType(name)).First(t => t != null);
		}

		/// <summary>Runs the commands, one a line, and gives what the player printed.</summary>
		public string Do(params string[] commands)
		{
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			try
			{
				foreach (string line in commands)
					game.GetType().GetMethod("Do").Invoke(game, new object[] { line });
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString();
		}

		public string Screen(string path = "")
		{
			return Do("screen " + path);
		}

		/// <summary>A static field of the game or a stand-in, by type and field name.</summary>
		public dynamic Get(string type, string field)
		{
			return Field(type, field).GetValue(null);
		}

		public dynamic Call(string type, string method, params object[] args)
		{
			return Type(type).GetMethod(method).Invoke(null, args);
		}

		public void Set(string type, string field, object value)
		{
			FieldInfo f = Field(type, field);
			f.SetValue(null, f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, value) : Convert.ChangeType(value, f.FieldType));
		}

		FieldInfo Field(string type, string field)
		{
			return Type(type).GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
		}

		public string Pref(string key)
		{
			return File.ReadAllLines(prefs).Where(l => l.StartsWith(key + "=")).Select(l => l.Substring(key.Length + 1)).FirstOrDefault();
		}

		/// <summary>From the title, through the map, into stage (on the difficulty saved).</summary>
		public static Play Battle(int stage, params string[] save)
		{
			Play play = Title(save);
			string row = new[] { "easy", "hard", "hell" }[(int)play.Get("CCommon", "difficulty")];
			play.Do("tap TitleUI(Clone) OnStageModeBtn", "tap Button_area_" + (stage - 1) / 10 + " SetStageIndex", "tap MiniMapUI(Clone) OnAreaBtn",
				"tap " + row + "WaveBtn[" + (stage - 1) % 10 + "] OnBtnME", "wait 0.1");
			return play;
		}

		public int errors { get { return (int)Get("UnityEngine.Host", "errors"); } }

		public static string Today { get { return DateTime.Now.ToString("yyyyMMdd"); } }

		/// <summary>A save that has seen the intro and the king's gift, started and waited to the title.</summary>
		public static Play Title(params string[] save)
		{
			Play play = new Play(null, 0, new[] { "isViewIntro=1", "kingsGift=1", "kingsGift2=1", "popupDC=" + Today + "," + Today + "," + Today }.Concat(save).ToArray());
			play.Do("wait 3.2");
			return play;
		}
	}
}
