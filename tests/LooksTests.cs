// Screen fitting and looks, each in the scene where the game shows it.
using System;
using UnityEngine;
using Xunit;

public class LooksTests : Fresh
{
	/// <summary>
	/// Each texture gets its own name, "t0", "t1" and so on, so the credits checks can tell them
	/// apart.
	/// </summary>
	static Texture[] Textures(int n)
	{
		Texture[] t = new Texture[n];
		for (int i = 0; i < n; i++) t[i] = new Texture2D(2, 2) { name = "t" + i };
		return t;
	}

	/// <summary>
	/// The scene's builder stores what it made, and that is what comes back; if the builder never
	/// runs, the result is null.
	/// </summary>
	static T Load<T>(Func<T> build) where T : Component
	{
		T made = null;
		Host.RegisterScene("Looks", () => made = build());
		Host.LoadFirstScene("Looks");
		return made;
	}

	/// <summary>
	/// The renderer goes on before T, so T is added to an object that already has one.
	/// </summary>
	static Renderer Shown<T>(string name) where T : MonoBehaviour
	{
		Renderer r = new GameObject(name).AddComponent<MeshRenderer>();
		r.gameObject.AddComponent<T>();
		return r;
	}

	static Renderer Find(string name) { return GameObject.Find(name).GetComponent<Renderer>(); }

	// From the start on an iPad's screen: the start's picture, the main menu's logo, blinking picture and
	// privacy link, the level select's backdrop and border, the level's backdrop, camera and pause panel.
	[Fact]
	public void ScreenFittingAndLooksActAsTheGameRuns()
	{
		// 1024x768 is 4:3, an iPad's shape.
		Screen.width = 1024;
		Screen.height = 768;
		Host.LoadFirstScene("startGame");
		// iPhone art on an iPad screen shrinks to fit: y = 1 * (4/3) / 1.5.
		Assert.Equal(0.8889f, GameObject.Find("Splash").transform.localScale.y, 3);
		StepUntil("MainMenu");
		Renderer logo = Find("Logo");
		Assert.Equal(0f, logo.material.color.a);
		Assert.True(FadeInEffect.fading);
		// The link is pinned an eighth of the width in from the right edge: 1024 - 128 = 896
		// pixels.
		Assert.Equal(1024f - 1024f / 8f, Keys.ScreenX("PrivacyPolicyScript"), 1);
		Host.Run(1f);
		// One second into the fade the logo's alpha is between 0.2 and 0.3, and by three seconds
		// it is full.
		Assert.InRange(logo.material.color.a, 0.2f, 0.3f);
		GUITexture blink = GameObject.Find("Blink").GetComponent<GUITexture>();
		Assert.InRange(blink.color.r, 0.1f, 0.9f);
		Assert.Equal(1f, blink.color.a);
		Host.Run(2f);
		Assert.Equal(1f, logo.material.color.a);
		Assert.False(FadeInEffect.fading);

		Keys.Press(KeyCode.Return);
		StepUntil("LevelsScene");
		// The backdrop's texture is read one step after the level select opens.
		Host.Step();
		Assert.StartsWith("levels", Find("Backdrop").material.mainTexture.name);
		// A scale of (-1, -1) flips the border's texture on both axes.
		Assert.True(Find("BorderBottom").material.mainTextureScale == new Vector2(-1f, -1f));

		PlayIcon(1);
		Assert.Equal("chapter1", Find("Backdrop").material.mainTexture.name);
		// 1 - (0.075 + 0.05) = 0.875.
		Assert.Equal(1f - (0.75f / 10f + 0.05f), Find("Backdrop").transform.localScale.x, 4);
		// 4/3 is the same shape as the 1024x768 screen.
		Assert.Equal(4f / 3f, UnityEngine.Object.FindObjectOfType<DevicesAspectRatio>().aspect, 4);
		// The pause panel goes away as its hide clip ends.
		CPauseMenu.Instance.PauseButton.onClick.Invoke();
		Assert.True(CPauseMenu.Instance.PanelButtons.activeSelf);
		CPauseMenu.Instance.PauseButton.onClick.Invoke();
		Assert.False(CPauseMenu.Instance.PanelButtons.activeSelf);
	}

	// The start's picture, made with other art and scaling modes.
	[Theory]
	[InlineData(1024, 768, SetupScale.AspectRatioExtended.iPhones, SetupScale.ScaleModeExtended.ScaleToFill, 1.125f, 1f)]
	[InlineData(960, 640, SetupScale.AspectRatioExtended.iPhones, SetupScale.ScaleModeExtended.ScaleToFit, 1f, 1f)]
	[InlineData(480, 320, SetupScale.AspectRatioExtended.iPad, SetupScale.ScaleModeExtended.ScaleToFill, 1f, 1f)]
	[InlineData(1280, 720, SetupScale.AspectRatioExtended.iPhones, SetupScale.ScaleModeExtended.ScaleToFit, 1f, 1f)]
	[InlineData(1024, 768, SetupScale.AspectRatioExtended.NAN, SetupScale.ScaleModeExtended.ScaleToFit, 1f, 1f)]
	[InlineData(1024, 768, SetupScale.AspectRatioExtended.iPhones, SetupScale.ScaleModeExtended.NAN, 1f, 1f)]
	public void SetupScaleRescalesOnlyIPhoneArtOnAnIPad(int w, int h, SetupScale.AspectRatioExtended art, SetupScale.ScaleModeExtended mode, float x, float y)
	{
		// Only the first row changes the scale: iPhone art filling an iPad screen stretches x to
		// 1.5 / (4/3) = 1.125.
		Screen.width = w;
		Screen.height = h;
		Host.LoadFirstScene("startGame");
		SetupScale s = UnityEngine.Object.FindObjectOfType<SetupScale>();
		// Awake already ran when the scene loaded, so the scale goes back to one and the second
		// Awake's result is read on its own.
		s.transform.localScale = Vector3.one;
		s.aspectRatioTypeInEditorMode = art;
		s.scalingMode = mode;
		s.Awake();
		Assert.Equal(x, s.transform.localScale.x, 3);
		Assert.Equal(y, s.transform.localScale.y, 3);
	}

	[Theory]
	[InlineData(1080, 1920, 0.7722f)]
	[InlineData(768, 1024, 1f)]
	public void AdjustCamera2DScalesByScreenHeightExceptOnIPadPortrait(int w, int h, float scale)
	{
		Screen.width = w;
		Screen.height = h;
		// Marked as started so the scene loads directly and is not sent on to startGame first.
		GameGUI.started = true;
		Host.LoadFirstScene("GameScene");
		Host.Step();
		Transform backdrop = GameObject.Find("Backdrop").transform;
		Assert.Equal(scale, backdrop.localScale.x, 4);
		Assert.Equal(scale, backdrop.localScale.y, 4);
		Assert.Equal(1f, backdrop.localScale.z);
	}

	[Fact]
	public void PinnedObjectFollowsTheScreenWidth()
	{
		Screen.width = 1000;
		GameGUI.started = true;
		Host.LoadFirstScene("MainMenu");
		Host.Step();
		float y = Camera.main.WorldToScreenPoint(GameObject.Find("PrivacyPolicyScript").transform.position).y;
		// 875 = 1000 - 1000/8, and 1750 = 2000 - 2000/8; y stays where it was.
		Assert.Equal(875f, Keys.ScreenX("PrivacyPolicyScript"), 1);
		Screen.width = 2000;
		Host.Step();
		Assert.Equal(1750f, Keys.ScreenX("PrivacyPolicyScript"), 1);
		Assert.Equal(y, Camera.main.WorldToScreenPoint(GameObject.Find("PrivacyPolicyScript").transform.position).y, 1);
	}

	[Fact]
	public void PinnedObjectIsRemovedOutsideTheGooglePlayBuild()
	{
		GamePlay.androidversion = AndroidVersion.KindleFireVersion;
		GameGUI.started = true;
		Host.LoadFirstScene("MainMenu");
		Host.Step();
		Assert.Null(GameObject.Find("PrivacyPolicyScript"));
	}

	[Theory]
	[InlineData(7, 1)]
	[InlineData(2, 2)]
	[InlineData(-1, 0)]
	public void ChapterBackgroundWrapsTheLevel(int level, int index)
	{
		GameGUI.started = true;
		GameGUI.globalLevel = level;
		// The level reads puzzle level + 1, registered here with puzzle 1's content.
		Resources.Register("Puzzles/" + (level + 1), Resources.Load<TextAsset>("Puzzles/1"));
		Host.LoadFirstScene("GameScene");
		Assert.Equal("chapter" + index, Find("Backdrop").material.mainTexture.name);
	}

	// CreditsManager's scene is one that no script of the game opens: the test builds it.
	[Fact]
	public void CreditsFadeInHoldFadeOutAndSwapTexture()
	{
		Texture[] credits = Textures(2);
		Renderer r = Load(() =>
		{
			Renderer m = Shown<CreditsManager>("Credits");
			m.material.mainTexture = credits[0];
			m.GetComponent<CreditsManager>().arrayCredits = credits;
			return m;
		});
		// The credit stays clear until 2.9 s, is opaque by 3.6 s, and has swapped to the next
		// texture and is fading in by 4 s.
		Host.Run(2.9f);
		Assert.Equal(0f, r.material.color.a);
		Host.Run(3.6f);
		Assert.Equal(1f, r.material.color.a);
		Assert.Same(credits[0], r.material.mainTexture);
		Host.Run(4f);
		Assert.Same(credits[1], r.material.mainTexture);
		Assert.InRange(r.material.color.a, 0.01f, 0.5f);
		// With two textures the list wraps back to the first.
		Host.Run(6f);
		Assert.Same(credits[0], r.material.mainTexture);
	}
}
