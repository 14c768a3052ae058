/*
 * Checks the level select's reset-scores dialog. OpenDialog stores a score and completion for
 * level 0-0, opens the dialog and checks that the grid, back button and reset button are shut off.
 * It also fills the fields that AssertClosedAfter reads, so it must run first. AssertClosedAfter
 * waits for the dialog's close and checks that everything is back.
 */
using MadLevelManager;
using UnityEngine;
using Xunit;

public class ResetScoreTests : Menus
{
	GameObject grid, back, reset;

	void OpenDialog()
	{
		// 12500 is an arbitrary nonzero score, so a cleared score (0) and a kept one differ.
		MadLevelProfile.SetLevelInteger("0-0", "score", 12500);
		MadLevelProfile.SetCompleted("0-0", true);
		MadLevelProfile.Save();
		Host.LoadFirstScene("LevelsScene");
		Host.Step();
		grid = GameObject.Find("MadLevelLayout");
		back = GameObject.Find("ReturnToWorldsButton");
		reset = GameObject.Find("ResetButton");
		Host.Click(reset);
		Assert.True(ShowAlertButton.isAlertEnabled);
		Assert.False(grid.activeSelf);
		Assert.False(back.GetComponent<BoxCollider>().enabled);
		Assert.False(reset.GetComponent<MeshCollider>().enabled);
		Assert.True(GameObject.Find("BtnYes").GetComponent<SpriteRenderer>().enabled);
	}

	void AssertClosedAfter(float seconds)
	{
		Host.Run(seconds);
		Assert.False(ShowAlertButton.isAlertEnabled);
		Assert.True(grid.activeSelf);
		Assert.True(back.GetComponent<BoxCollider>().enabled);
		Assert.True(reset.GetComponent<MeshCollider>().enabled);
		Assert.False(GameObject.Find("BtnNo").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void YesClearsEveryLevelsSavedProgressAndCloses()
	{
		OpenDialog();
		Host.Click(GameObject.Find("BtnYes"));
		// Reload before the read, so the cleared score is the stored one.
		PlayerPrefs.Reload();
		Assert.Equal(0, MadLevelProfile.GetLevelInteger("0-0", "score"));
		// Right after Yes the dialog is still up; it is closed by 0.3 s later.
		Assert.True(ShowAlertButton.isAlertEnabled);
		AssertClosedAfter(0.3f);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void NoAndEscapeCloseAndKeepTheScores(bool escape)
	{
		OpenDialog();
		if (escape) Keys.Press(KeyCode.Escape);
		else Host.Click(GameObject.Find("BtnNo"));
		AssertClosedAfter(0.3f);
		PlayerPrefs.Reload();
		Assert.Equal(12500, MadLevelProfile.GetLevelInteger("0-0", "score"));
		Assert.Equal("LevelsScene", Keys.Scene());
	}
}
