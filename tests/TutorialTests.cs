/*
 * Loads the Tutorial scene through a test host and checks that exactly one of three pages exists
 * and that the previous and next button renderers are enabled only where a neighbouring page lies.
 * One test clicks the buttons; the other sets console mode and presses pad buttons.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : Menus
{
	static void AssertPage(int page, bool prev, bool next)
	{
		// Page names are 1-based, so page 0 expects only "Page1" to exist.
		for (int i = 0; i < 3; i++) Assert.Equal(i == page, GameObject.Find("Page" + (i + 1)) != null);
		Assert.Equal(prev, GameObject.Find("PrevButtonPage").GetComponent<Renderer>().enabled);
		Assert.Equal(next, GameObject.Find("NextButtonPage").GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void NextAndPreviousMoveOnePageAndShowOnlyWhereAPageLies()
	{
		Host.LoadFirstScene("Tutorial");
		Host.Step();
		Host.Step();
		AssertPage(0, false, true);
		Host.Click(GameObject.Find("NextButtonPage"));
		AssertPage(1, true, true);
		Host.Click(GameObject.Find("NextButtonPage"));
		AssertPage(2, true, false);
		Host.Click(GameObject.Find("PrevButtonPage"));
		AssertPage(1, true, true);
	}

	[Fact]
	public void ThePadsShouldersTurnThePagesOnConsole()
	{
		// Set before loading, so the scene starts in console mode.
		GamePlay.isConsole = true;
		Host.LoadFirstScene("Tutorial");
		Host.Step();
		Host.Step();
		Keys.Press(KeyCode.JoystickButton5);
		// Two presses go from page 0 to page 2.
		Keys.Press(KeyCode.JoystickButton5);
		// The button that turned the page shows its new state from the next frame.
		Host.Step();
		AssertPage(2, true, false);
		Keys.Press(KeyCode.JoystickButton4);
		Host.Step();
		AssertPage(1, true, true);
	}
}
