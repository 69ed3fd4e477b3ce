/*
 * Plays time attack through the play host, then checks the timer, the over screen's buttons, the
 * store links picked by the prefs, the Escape and Space keys, and the FPS label. Each Host.Run
 * gets a fresh prefs file, so one test can run several scripts.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Time attack, the over screen's buttons and store links, Escape and Space, the FPS label.
public class TimeAttackTests
{
	[Fact]
	public void TimerCountsDownCloudsAddTimeAndItsEndIsGameOver()
	{
		// The shown time goes from 2.0 to 3.8 across 0.2 s, because a cloud adds time. The hit
		// plays its sound but costs no life, which stays at 10.
		string output = Host.Run(Host.ToTimeAttack + "tap Play\nwait 1\nshow Text3D_timeAndScore\nsend Body OnTriggerEnter2D Cloud\n" +
			"wait 0.2\nshow Text3D_timeAndScore\nmove Goat 0 3\nsend Body OnCollisionEnter2D\nwait 4\n");
		Host.InOrder(output, "text=2.0", "text=3.8", "[sound] hit", "[sound] badBip", "[ad] chartboost");
		Assert.EndsWith("| Play | Flip | Menu | Exit | More | Rate\n[quit]\n", output);
		// Four rows carry a cloud.
		Assert.Equal(4, Host.Get<ObsManager>("Obstacles").obstacles.Count(row => row.GetComponent<Planks>().cloud));
		Assert.Equal(10, Host.Get<GameManager>("Manager").life);
	}

	[Fact]
	public void TimerEndsAtZeroAndTimeStandsStill()
	{
		// isGame is still true at 2.95 s and false from 3.05 s.
		string output = Host.Run(Host.ToTimeAttack + "tap Play\nwait 2.95\nshow Manager\nwait 0.1\nshow Manager\nwait 1\nshow Manager\n");
		Assert.Equal(new[] { "True", "False", "False" }, Host.Shown(output, "isGame"));
		// Only one negative timer value appears across both later shows, because the time scale
		// drops to 0.
		Assert.Equal(1, Host.Shown(output, "gameTimer").Distinct().Count(t => t.StartsWith("-")));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void OverScreenButtonsStartFlipMenuExitMoreRate()
	{
		// Tapping Start before play shows the ad, then quits.
		string first = Host.Run(Host.ToTimeAttack + "tap Start\nwait 2.1\nshow Manager\n");
		Host.InOrder(first, "[ad] chartboost", "Exiting the game", "[quit]");
		Assert.DoesNotContain("Manager at", first);

		string after = Host.Run(Host.ToTimeAttack + "tap Play\nwait 3.1\ntap Flip\ntap More\ntap Rate\ntap Exit\nwait 2.1\nshow Manager\n",
			"appstore=ios\nmoreGamesPage_ios=store://more\nrateGameLink_ios=store://rate\n");
		Host.InOrder(after, "[url] store://more", "[url] store://rate", "exit game tapped", "[ad] chartboost", "Exiting the game", "[quit]");
		// Flip mirrors the controls to an x scale of -1.
		Assert.Equal(-1, Host.Get<Transform>("Controls").localScale.x);

		string menu = Host.Run(Host.ToTimeAttack + "tap Play\nwait 3.1\ntap Menu\nwait 1.1\n");
		Host.InOrder(menu, "[sound] badBip", "[ad] chartboost", "[scene] 1 TheMenu");
		Assert.Equal(1, menu.Split("[sound] badBip").Length - 1);
	}

	[Fact]
	public void StoreSettingPicksTheLinks()
	{
		// "google" reads the googlePlay keys, and an empty store opens no links.
		foreach (string store in new[] { "google", "amazon", "ios", "" })
		{
			string prefs = "appstore=" + store + "\n" + string.Concat(new[] { "googlePlay", "amazon", "ios" }.Select(key =>
				"moreGamesPage_" + key + "=more-" + key + "\nrateGameLink_" + key + "=rate-" + key + "\n"));
			string urls = string.Join(" ", Regex.Matches(Host.Run(Host.ToClassic + "tap More\ntap Rate\n", prefs), @"\[url\] (\S+)").Select(m => m.Groups[1].Value));
			string key = store == "google" ? "googlePlay" : store;
			Assert.Equal(store == "" ? "" : "more-" + key + " rate-" + key, urls);
		}
	}

	[Fact]
	public void EscapeOpensTheOverScreenAndSpaceAsksForAScreenshot()
	{
		string output = Host.Run(Host.ToTimeAttack + "tap Play\nwait 0.5\nkey Escape\nwait 0.5\nshow Manager\nkey Space\n");
		// Escape at 0.5 s opens the over screen while isGame stays true, and the timer holds at
		// 2.4.
		Host.InOrder(output, "| Play | Flip | Menu | Exit | More | Rate", "isGame=True, isOver=True", "gameTimer=2.4", "[screenshot] c:/sn.png");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void FpsLabelCountsEachSecondAcrossSceneLoads()
	{
		string output = Host.Run("wait 8\n");
		int[] counts = Regex.Matches(output, @"\[gui\] (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
		// The first label shows 0, and each later one shows 59 to 62 frames in the second, across
		// scene loads.
		Assert.Equal(0, counts[0]);
		Assert.All(counts.Skip(1), count => Assert.InRange(count, 59, 62));
	}
}
