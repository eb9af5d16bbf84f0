/*
 * Drives the game through Scene the way a player would, starting each test from a freshly loaded
 * scene. Each test presses menu buttons by name and clicks sprites at the screen centres that
 * Shown prints, then checks which menus and how many sprites are listed.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so these run one after another in this one class.
public class GameTests
{
	public GameTests()
	{
		Scene.Load();
	}

	// Clicks at the printed centre of the first sprite that fits.
	static string[] Click(Func<string, bool> _which)
	{
		// Each sprite line reads "name x y", so fields 1 and 2 are the rounded pixel centre, sent
		// back as a click.
		string[] sprite = Scene.Shown().First(_which).Split(' ');
		Scene.Frame(sprite[1] + " " + sprite[2]);
		return Scene.Shown();
	}

	static bool IsPelraTix(string _shown) => _shown.StartsWith("PelraTix ");

	/// <summary>
	/// Menu lines start with "menu", so any other line that is not PelraTix is one of the other
	/// faces.
	/// </summary>
	static bool IsOtherFace(string _shown) => !_shown.StartsWith("menu") && !IsPelraTix(_shown);

	[Fact]
	public void PlaySpreadsTheFacesAndPelraTixInFront()
	{
		Assert.Equal(new[] { "menu MainMenu" }, Scene.Shown());
		Scene.Frame("Play");
		GameObject[] sprites = GameObject.All.Where(_obj => _obj.GetComponent<SpriteRenderer>() != null).ToArray();
		Assert.Equal(101, Scene.Shown().Length);
		Assert.Equal(101, sprites.Select(_obj => _obj.transform.position).Distinct().Count());
		// The Raycast stub takes the lowest z first, so PelraTix, the only sprite in front, wins a
		// click where it overlaps a face.
		Assert.Equal("PelraTix", Assert.Single(sprites, _obj => _obj.transform.position.z < 0f).name);
		Assert.Single(sprites, _obj => _obj.name == "PelraTix");
	}

	[Fact]
	public void HittingPelraTixWinsThenWinsAgain()
	{
		Scene.Frame("Play");
		Assert.Equal(new[] { "menu WinMenu" }, Click(IsPelraTix));
		Scene.Frame("TryAgain");
		Assert.Equal(new[] { "menu MultipleWin" }, Click(IsPelraTix));
	}

	[Fact]
	public void HittingAnotherFaceLosesAndLaterClicksChangeNothing()
	{
		Scene.Frame("Play");
		Assert.Equal(new[] { "menu LoseMenu" }, Click(IsOtherFace));
		// After a loss, any click, here near the lower left corner, should leave the same menu.
		Scene.Frame("1 1");
		Assert.Equal(new[] { "menu LoseMenu" }, Scene.Shown());
	}

	[Fact]
	public void TryAgainHidesTheMenuAndDealsANewMap()
	{
		Scene.Frame("Play");
		foreach (Func<string, bool> which in new Func<string, bool>[] { IsOtherFace, IsPelraTix, IsPelraTix })
		{
			Click(which);
			Scene.Frame("TryAgain");
			// Together with the next check, this means no menu line remains after TryAgain.
			Assert.Equal(101, Scene.Shown().Count(_line => !_line.StartsWith("menu")));
			Assert.Equal(101, Scene.Shown().Length);
		}
	}

	[Fact]
	public void QuitEndsTheApplication()
	{
		Scene.Frame("Quit");
		Assert.True(Application.isQuitting);
	}
}
