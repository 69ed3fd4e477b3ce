/*
 * Drives classic mode through the play host with command scripts and checks both the printed log
 * and the scene objects left behind afterwards. Each test starts from Host.ToClassic, then taps,
 * moves objects, sends collision messages and waits. Land fakes a landing at a chosen height. The
 * assertions read the log with Host.InOrder and Host.Shown, and read the live scene with Host.Get.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Classic mode: the job, then the rows, hits and speed rules it rests on.
public class ClassicTests
{
	/// <summary>
	/// Moves the goat to height y, sends it a collision as a landing, then waits 0.05 s before the
	/// next command.
	/// </summary>
	static string Land(float y)
	{
		return "move Goat 0 " + y + "\nsend Goat OnCollisionEnter2D\nwait 0.05\n";
	}

	[Fact]
	public void ClassicGameRunsToGameOverAndKeepsTheBest()
	{
		string script = Host.ToClassic + "tap Play\nwait 0.2\ntap button_jump\nwait 0.1\nshow Goat\n" + Land(12) +
			"show Text3D_timeAndScore\ntap button_turn\nwait 0.1\nshow Goat\nwait 1\nshow Main Camera\n" +
			"send Body OnCollisionEnter2D\nwait 0.1\nshow Main Camera\nshow Goat\nsend Explosion(Clone) callDestroy\nwait 0.1\nshow Explosion(Clone)\n";
		// Nine more hits, each after a landing at 3 except the last, which lands at 20. That makes
		// the menu's best read 20m, and with the earlier Body hit gives ten hit sounds.
		for (int hit = 0; hit < 9; hit++)
			script += Land(hit == 8 ? 20 : 3) + "send Body OnCollisionEnter2D\n";
		string output = Host.Run(script + "wait 0.1\ntap Menu\nwait 1.1\nshow Text3D_classicModeBestHeight\n");

		Host.InOrder(output, "[gui] 60 | Play | Menu | Exit | More | Rate", "[sound] jump", "grounded=False", "text=12m", "[sound] flip",
			"speed=-5", "[sound] hit", "[error] no active object Explosion(Clone)", "[ad] chartboost", "Play | Menu | Exit | More | Rate",
			"[scene] 1 TheMenu", "text=Best Height: 20m");
		// Takes the y value from each "Main Camera at (0, y, ...)" line. The camera is above 10
		// after the turn, and the Body hit leaves it where it was.
		string[] camera = output.Split("Main Camera at (0, ").Skip(1).Select(s => s.Split(',')[0]).ToArray();
		Assert.True(float.Parse(camera[0]) > 10 && camera[1] == camera[0], string.Join(" ", camera));
		Assert.Contains("Goat at (-3.89, -1.9, 0)", output);
		Assert.Equal(10, output.Split("[sound] hit").Length - 1);
		// The menu button does not end the game a second time.
		Assert.Equal(1, output.Split("[ad] chartboost").Length - 1);
	}

	[Fact]
	public void EachRowHidesOnePlankNeverTheOneBelowAndTheSpawnerBuildsMore()
	{
		string output = Host.Run(Host.ToClassic + "tap Play\nwait 0.1\n" +
			string.Concat(Enumerable.Repeat("send TheSpawner(Clone) OnTriggerEnter2D Goat\nwait 0.05\n", 6)));
		var rows = Host.Get<ObsManager>("Obstacles").obstacles.Select(row => row.GetComponent<Planks>()).ToList();
		// Six spawner triggers leave 35 rows in all.
		Assert.Equal(35, rows.Count);
		for (int i = 0; i < rows.Count; i++)
		{
			// Exactly one of the three planks is hidden, the one at removedObj, and the cloud sits
			// on that plank's spot.
			Assert.Equal(new[] { rows[i].removedObj }, Enumerable.Range(0, 3).Where(p => !rows[i].planks[p].activeSelf));
			Assert.Equal(rows[i].planks[rows[i].removedObj].transform.position.ToString(), rows[i].cloud.transform.position.ToString());
			if (i > 0)
			{
				Assert.NotEqual(rows[i - 1].removedObj, rows[i].removedObj);
				// Rows stack 1.9 apart, compared to 3 decimal places.
				Assert.Equal(rows[i - 1].transform.position.y + 1.9f, rows[i].transform.position.y, 3);
			}
		}
		// Only one spawner exists at a time.
		Assert.Single(Host.Get<ObsManager>("Obstacles").transform.Cast<Transform>(), t => t.name == "TheSpawner(Clone)");
	}

	[Fact]
	public void OnlyHitsRightOfTheBoundCostALife()
	{
		// The goat starts with 10 lives. The hit at x -3.7 costs nothing and the one at -3.6 costs
		// one, leaving 9.
		Host.Run(Host.ToClassic + "tap Play\nwait 0.1\nmove Goat -3.7 5\nsend Body OnCollisionEnter2D\nshow Goat\n" +
			"move Goat -3.6 5\nsend Body OnCollisionEnter2D\n");
		Assert.Equal(9, Host.Get<GameManager>("Manager").life);
	}

	[Fact]
	public void SpeedFollowsHeightBandsAndTheWayTheGoatFaces()
	{
		string output = Host.Run(Host.ToClassic + "tap Play\nwait 0.1\n" +
			string.Concat(new[] { 10f, 30, 60, 80, 120, 200, 25 }.Select(y => Land(y) + "show Goat\n")) +
			"tap button_turn\nwait 0.05\n" + Land(30) + "show Goat\n");
		// Landings at 10, 30, 60, 80, 120 and 200 give 5 up to 6.2. The later landing at 25 keeps
		// 6.2, and after a turn a landing at 30 gives -5.25.
		Assert.Equal(new[] { "5", "5.25", "5.5", "6", "6.1", "6.2", "6.2", "-5.25" }, Host.Shown(output, "speed"));
	}
}
