// The start: a short example program that does the host's part. It sets up a level's objects with
// the real scripts, as its scene would, runs the stand-in engine's frames and feeds them the input
// typed on standard input, one line a frame.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	const float step = 0.02f;

	// dotnet run --project example -- LEVEL [VS]
	public static void Main (string[] args) {
		if(args.Length > 1) PlayerPrefs.SetInt("VS", int.Parse(args[1]));
		Start(args[0]);
		Play(Console.In);
	}

	public static void Start (string level) {
		Application.levels.Clear();
		Application.levels.AddRange(new[] { "logo", "title", "menu" });
		Build(level);
		Application.LoadLevel(level);
	}

	// The stages follow in build order, up to the one after the stage named.
	static void Build (string level) {
		if(level.StartsWith("Stage_"))
			while(Application.levels.Count < int.Parse(level.Substring(6)) + 4)
				Application.levels.Add("Stage_" + (Application.levels.Count - 2));
	}

	/// <summary>
	/// Runs a frame for each line of input, until its end or until a level that is not set up here
	/// is loaded.
	/// </summary>
	public static void Play (TextReader input) {
		string line;
		while(Ready() && (line = input.ReadLine()) != null) {
			string[] words = line.Split(' ');
			if(words[0] == "wait") {
				for(int i = (int)Math.Round(float.Parse(words[1]) / step); i > 0 && Ready(); i--)
					Application.Frame(step);
			}
			else {
				if(words[0] == "hit")
					foreach(var p in Players()) p.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = new GameObject(words[1]) { tag = words[1] } });
				else if(words[0] == "blink")
					foreach(var p in Players()) p.GetComponent<player_rideA>().Blink();
				else if(words[0] == "clear")
					Application.Add(Clear());
				else
					foreach(string word in words) Hold(word);
				Application.Frame(step);
			}
			foreach(var p in Players())
				Console.WriteLine(p.name + " at " + p.transform.position + " moving " + p.rigidbody2D.velocity + (p.GetComponent<Renderer>().enabled ? " shown" : " hidden"));
		}
	}

	static GameObject[] Players () => Application.objects.Where(o => o.GetComponent<player_rideA>()).ToArray();

	// left, right, up, down and jump are player 1's; with a number after them, that player's.
	static void Hold (string word) {
		string key = word.TrimEnd("0123456789".ToCharArray());
		string n = word.Length > key.Length ? "_" + word.Substring(key.Length) : "";
		if(key == "left" || key == "right") Input.axes["Horizontal" + n] = key == "left" ? -1 : 1;
		if(key == "up" || key == "down") Input.axes["Vertical" + n] = key == "down" ? -1 : 1;
		if(key == "up" && n == "") Input.keys.Add(KeyCode.UpArrow);
		if(key == "jump") Input.buttons.Add("Jump" + n);
	}

	// A loaded level starts empty: it is set up here, if it is the logo or a stage.
	static bool Ready () => Application.objects.Count > 0 || Setup(Application.loadedLevelName);

	static bool Setup (string level) {
		if(level == "logo") {
			var logo = new GameObject("logo");
			logo.AddComponent<SpriteRenderer>();
			logo.AddComponent<Surf_rogo>();
			Application.Add(logo);
			return true;
		}
		if(!level.StartsWith("Stage_")) return false;
		Build(level);

		var sound = new GameObject("sound");
		var manager = sound.AddComponent<SoundManager>();
		manager.BGMsource = sound.AddComponent<AudioSource>();
		manager.BGMsource.clip = new AudioClip { name = "music" };
		manager.SEsource = sound.AddComponent<AudioSource>();
		manager.SE = new[] { "jump", "end", "ok", "back" }.Select(n => new AudioClip { name = n }).ToArray();
		Application.Add(sound);

		var fail = new GameObject("fail");
		var screen = fail.AddComponent<Gui_fail>();
		screen.msgText = new Text { name = "menu" };
		screen.msgText2 = new Text { name = "retry" };

		for(int p = 1; p <= 3; p++) {
			var pla = new GameObject("player" + p);
			pla.AddComponent<Rigidbody2D>();
			pla.AddComponent<SpriteRenderer>();
			pla.AddComponent<Animator>();
			var ride = pla.AddComponent<player_rideA>();
			ride.player_name = p;
			ride.spd = 50;
			ride.spdM = 3;
			ride.bai = 1;
			ride.tag = "Ground";
			ride.blink = 3;
			ride.GO = new GameObject("death");
			ride.obj = new GameObject("over");
			ride.obj.AddComponent<Rigidbody2D>();
			ride.Fail = fail;
			var jump = pla.AddComponent<ride_Jump>();
			jump.jump = 5;
			jump.player_name = p;

			var spawn = new GameObject("player_spawn" + p);
			spawn.transform.position = new Vector3(2 * p - 4, 0, 0);
			var spawner = spawn.AddComponent<player_spawn>();
			spawner.pla = pla;
			spawner.p = p;
			Application.Add(spawn);
		}

		var rift = new GameObject("rift_spawn");
		var rifts = rift.AddComponent<rift_spawn>();
		rifts.rift = new GameObject("rift") { tag = "Ground" };
		rifts.f = 2;
		Application.Add(rift);
		return true;
	}

	// The stage-clear screen, as the level's goal would put it in.
	static GameObject Clear () {
		var clear = new GameObject("clear") { tag = "Sucsess" };
		var screen = clear.AddComponent<gui_su>();
		screen.msgText = new Text { name = "menu" };
		screen.msgText2 = new Text { name = "next" };
		return clear;
	}
}
