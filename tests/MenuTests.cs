/*
 * Runs the intro and the menu through the play host and checks the log, the prefs file and a few
 * live objects. The tests cover timed taps, a stored best height and the mute and exit buttons.
 */
using UnityEngine;
using Xunit;

// The intro, the menu, its sound controls and its exit.
public class MenuTests
{
	[Fact]
	public void IntroPlaysThenOpensTheMenu()
	{
		string output = Host.Run("wait 2.9\nshow copyright\nwait 0.1\n");
		Host.InOrder(output, "[scene] 0 Intro", "[sound] tap", "[sound] jingle", "playing=Appear", "[scene] 1 TheMenu");
	}

	[Fact]
	public void MenuShowsBestAndOpensModesOnceButtonsAreOn()
	{
		// The first tap at 3.5 s comes before the buttons' colliders are on, so it does nothing.
		// By 4.2 s blink and classic respond, and the best of 42.4 reads 42m.
		string output = Host.Run("wait 3\ntap button_classicMode\nwait 0.5\nshow Text3D_classicModeBestHeight\n" +
			"wait 0.7\ntap button_blink\nshow Eyes\ntap button_classicMode\nwait 1.4\n", "best=42.4\n");
		Host.InOrder(output, "[scene] 1 TheMenu", "text=Best Height: 42m", "[ad] applovin", "Blink=trigger", "[sound] baa", "[scene] 2 ClassicMode");
		Assert.Single(Host.Shown(output, "Blink"));
		// One baa only, so the early tap started nothing.
		Assert.Equal(1, output.Split("[sound] baa").Length - 1);
	}

	[Fact]
	public void MuteButtonsSilenceAndComeBackInTheMenu()
	{
		string output = Host.Run(Host.ToMenu + "tap button_mute\ntap button_classicMode\ntap button_mute\n" +
			"tap button_muteMusic\nshow Music\ntap button_muteMusic\nshow Music\nwait 1.5\nshow Mute Colliders\ntap Menu\nwait 1.1\nshow Mute Colliders\n");
		// Muted taps play no baa, and muting twice brings the volume back to 1.
		Assert.DoesNotContain("[sound] baa", output);
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(new[] { "True", "False" }, Host.Shown(output, "mute"));
		// The mute colliders are absent in classic mode and return in the menu.
		Host.InOrder(output, "[scene] 2 ClassicMode", "[error] no active object Mute Colliders", "[scene] 1 TheMenu", "Mute Colliders at");
		Assert.True(Host.Get<SpriteRenderer>("Mute Anim 1 Sprite").enabled);
	}

	[Fact]
	public void ExitQuitsAtOnceEarlyAndAfterTheAdLater()
	{
		string early = Host.Run(Host.ToMenu + "tap button_exit\nwait 0.4\nshow Manager\n");
		Assert.DoesNotContain("[ad] chartboost", early);
		Assert.DoesNotContain("Manager at", early);

		// An exit after 8 s shows the ad first, quits, and leaves the stored best in the prefs
		// file.
		string late = Host.Run("wait 8\ntap button_exit\nwait 2\nshow Manager\nwait 0.2\nshow Manager\n", "best=7\n");
		Host.InOrder(late, "[ad] chartboost", "Manager at", "Exiting the game", "[quit]");
		Assert.Equal(1, late.Split("Manager at").Length - 1);
		Assert.Contains("best=7", System.IO.File.ReadAllText(Host.Prefs));
	}
}
