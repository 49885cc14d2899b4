using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine keeps static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of shared/JOBS.md, each run through the example's levels as the program joins the scripts.
/// </summary>
public class JobTests {

	/// <summary>
	/// Only the level name is set here; its objects are made on the first Play, when Ready finds
	/// the level empty.
	/// </summary>
	static void Start (string level, int vs) {
		PlayerPrefs.SetInt("VS", vs);
		Program.Start(level);
	}

	// Plays the lines through the running level; returns what the run printed.
	static string Play (string input) => Output(() => Program.Play(new StringReader(input)));

	/// <summary>
	/// Each call swaps in a fresh writer, so the result holds only this run's lines.
	/// </summary>
	static string Output (Action run) {
		var output = new StringWriter();
		Console.SetOut(output);
		run();
		return output.ToString();
	}

	/// <summary>
	/// Matches whole lines only, so a line must be exactly the given text to count.
	/// </summary>
	static int Count (string output, string line) => output.Split('\n').Count(l => l == line);

	/// <summary>
	/// Returns the first object of the running level with that name, or null; Instantiate adds
	/// "(Clone)" to copies.
	/// </summary>
	static GameObject Find (string name) => Application.objects.Find(o => o.name == name);

	[Fact]
	public void LogoFadesInThenLoadsTitleAfterTheHold () {
		Start("logo", 2);
		// 1.9 / 0.02 rounds to 95 frames; the later 0.1 adds 5, so the title loads at frame 100,
		// two seconds in.
		Play("wait 1.9");
		Assert.Equal("logo", Application.loadedLevelName);
		Assert.Equal(1f, Find("logo").GetComponent<SpriteRenderer>().color.a);
		Play("wait 0.1");
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void SoundPlaysTheIndexedClipAtTheSELevelUnlessMuted () {
		Start("Stage_1", 1);
		// An empty line holds no input but still runs one frame after Setup has made the stage.
		Play("");
		var sound = SoundManager.Instance;
		sound.volume.SE = 0.5f;
		// Index 2 is "ok" in the clip array Setup builds.
		Assert.Equal("sound ok at 0.5\n", Output(() => sound.PlaySE(2)));
		sound.volume.Mute = true;
		Assert.Empty(Output(() => sound.PlaySE(2)));
		Assert.Equal("sound music stopped\n", Output(sound.StopBGM));
	}

	[Fact]
	public void PlayersSpawnUpToVS () {
		Start("Stage_1", 2);
		// One frame is enough, because the spawners' Start runs in it.
		Play("wait 0.02");
		Assert.NotNull(Find("player1(Clone)"));
		Assert.NotNull(Find("player2(Clone)"));
		Assert.Null(Find("player3(Clone)"));
	}

	[Fact]
	public void RiftsSpawnAtStartThenEveryF () {
		Start("Stage_1", 1);
		Play("wait 1.9");
		Assert.Single(Application.objects, o => o.name == "rift(Clone)");
		Play("wait 0.2");
		Assert.Equal(2, Application.objects.Count(o => o.name == "rift(Clone)"));
	}

	[Fact]
	public void EachPlayerMovesOnItsOwnAxisHeldToSpdM () {
		Start("Stage_1", 2);
		// Frame clears Input, so each "right" line holds the key for one frame only; "left2" sets
		// Horizontal_2.
		Play("wait 0.04\nright\nright\nright\nleft2\nleft2\nleft2\nleft2");
		Assert.Equal(3f, Find("player1(Clone)").rigidbody2D.velocity.x);
		Assert.Equal(-3f, Find("player2(Clone)").rigidbody2D.velocity.x);
		Assert.True(Find("player1(Clone)").transform.position.x > -2);
	}

	[Fact]
	public void JumpOrAnOtherContactEndsThePlayerWithFailScreenOnlyWithoutSucsess () {
		Start("Stage_1", 1);
		// Each hit sends OnCollisionEnter2D to every player, with a new object tagged as the word;
		// that object is never added to the level.
		Play("wait 0.04\nhit Player\nhit Ground");
		Assert.NotNull(Find("player1(Clone)"));
		string output = Play("clear\njump");
		Assert.Null(Find("player1(Clone)"));
		Assert.NotNull(Find("death"));
		Assert.NotNull(Find("over"));
		Assert.Null(Find("fail(Clone)"));
		Assert.Equal(1, Count(output, "sound end at 1"));

		Start("Stage_1", 1);
		Play("wait 0.04\nhit Enemy");
		Assert.Null(Find("player1(Clone)"));
		Assert.NotNull(Find("fail(Clone)"));
	}

	[Fact]
	public void ABulletEndsThePlayerOnce () {
		Start("Stage_1", 1);
		string output = Play("wait 0.04\nhit Bullet");
		Assert.Equal(1, Count(output, "made fail(Clone)"));
		Assert.Equal(1, Count(output, "sound end at 1"));
	}

	[Fact]
	public void BlinkEndsVisibleAndBlocksTheJumpEndMeanwhile () {
		Start("Stage_1", 1);
		Assert.Contains(" hidden", Play("wait 0.04\nblink"));
		Play("jump");
		Assert.NotNull(Find("player1(Clone)"));
		Play("wait 0.5");
		Assert.True(Find("player1(Clone)").GetComponent<Renderer>().enabled);
		Play("jump");
		Assert.Null(Find("player1(Clone)"));
	}

	[Fact]
	public void NoSecondJumpBeforeAGroundContact () {
		Start("Stage_1", 1);
		string output = Play("wait 0.04\nup");
		Assert.Equal(5f, Find("player1(Clone)").rigidbody2D.velocity.y);
		output += Play("wait 0.1\nup");
		Assert.Equal(1, Count(output, "sound jump at 1"));
		output += Play("hit Ground\nup");
		Assert.Equal(2, Count(output, "sound jump at 1"));
	}

	[Fact]
	public void StageClearScreenWaitsThenLoadsTheNextStageOrTheMenu () {
		// Build grows the level list to 3 + 4 = 7 entries, ending with Stage_4, so the next stage
		// exists.
		Start("Stage_3", 1);
		Assert.DoesNotContain("next: [r]", Play("clear\nup"));
		string output = Play("wait 0.3\nup\njump\nwait 0.5");
		Assert.Contains("next: [r]", output);
		Assert.Contains("sound ok at 1", output);
		Assert.Equal("Stage_4", Application.loadedLevelName);

		Start("Stage_3", 1);
		Play("clear\nwait 0.3\ndown\njump\nwait 0.5");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void FailScreenStopsTheMusicRetriesOrGoesToTheMenu () {
		Start("Stage_2", 1);
		int retry = PlayerPrefs.GetInt("retry", 0);
		string output = Play("wait 0.04\nhit Enemy\nwait 0.3\nup\njump\nwait 0.5");
		Assert.Contains("sound music stopped", output);
		Assert.Contains("retry: [r]", output);
		Assert.Contains("sound ok at 1", output);
		Assert.Equal(retry + 1, PlayerPrefs.GetInt("retry", 0));
		// Program.Start logged the first load before output was captured, so the single line
		// counted is the retry's reload.
		Assert.Equal(1, Count(output, "level Stage_2"));

		output = Play("wait 0.04\nhit Enemy\nwait 0.3\ndown\njump\nwait 0.5");
		Assert.Contains("sound back at 1", output);
		Assert.Equal("menu", Application.loadedLevelName);
	}
}
