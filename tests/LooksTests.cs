// Job 18: screen fitting and looks. No script looks these objects up, so each test loads a small
// scene of its own holding them, sets the screen and steps.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LooksTests : Fresh
{
	static Texture[] Textures(int n)
	{
		Texture[] t = new Texture[n];
		for (int i = 0; i < n; i++) t[i] = new Texture2D(2, 2) { name = "t" + i };
		return t;
	}

	static T Load<T>(Func<T> build) where T : Component
	{
		T made = null;
		Host.RegisterScene("Looks", () => made = build());
		Host.LoadFirstScene("Looks");
		return made;
	}

	static Camera MainCamera()
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	static SetupScale Scaled(SetupScale.AspectRatioExtended art, SetupScale.ScaleModeExtended mode)
	{
		GameObject go = new GameObject("Backdrop");
		go.AddComponent<GUITexture>();
		SetupScale s = go.AddComponent<SetupScale>();
		s.aspectRatioTypeInEditorMode = art;
		s.scalingMode = mode;
		return s;
	}

	static Renderer Shown<T>(string name) where T : MonoBehaviour
	{
		Renderer r = new GameObject(name).AddComponent<MeshRenderer>();
		r.gameObject.AddComponent<T>();
		return r;
	}

	[Fact]
	public void ScreenFittingAndLooksRunWhenTheSceneLoads()
	{
		Screen.width = 1024;
		Screen.height = 768;
		GameGUI.globalLevel = 4;
		Texture[] backgrounds = Textures(3), randoms = Textures(2);
		SetupScale setup = null; adjustCamera2D adjust = null; DevicesAspectRatio devices = null; SetPositionObjectScreen pinned = null;
		Renderer background = null, random = null, flipped = null, fading = null;
		RandomizeColor blink = null; CPanelButtons panel = null;
		Load(() =>
		{
			Camera cam = MainCamera();
			adjust = cam.gameObject.AddComponent<adjustCamera2D>();
			adjust.obj = new GameObject("Board");
			adjust.obj.SetActive(false);
			devices = new GameObject("Aspect").AddComponent<DevicesAspectRatio>();
			devices.cam = cam;
			setup = Scaled(SetupScale.AspectRatioExtended.iPhones, SetupScale.ScaleModeExtended.ScaleToFit);
			pinned = new GameObject("Corner").AddComponent<SetPositionObjectScreen>();
			pinned.transform.position = new Vector3(0f, 0f, 10f);
			pinned.valueX = 10f;
			background = Shown<SetChapterBackground>("Background");
			background.GetComponent<SetChapterBackground>().backgrounds = backgrounds;
			random = Shown<RandomChangeTexture>("Random");
			random.GetComponent<RandomChangeTexture>().textures = randoms;
			flipped = Shown<flipTexture>("Flipped");
			fading = Shown<FadeInEffect>("Fading");
			fading.GetComponent<FadeInEffect>().startTime = 0.5f;
			fading.GetComponent<FadeInEffect>().fadeTimeInterval = 0.02f;
			blink = new GameObject("Blink").AddComponent<RandomizeColor>();
			blink.gameObject.AddComponent<GUITexture>();
			panel = new GameObject("Panel").AddComponent<CPanelButtons>();
			return setup;
		});
		// iPhone art on an iPad screen shrinks to fit: y = 1 * (4/3) / 1.5.
		Assert.Equal(0.8889f, setup.transform.localScale.y, 3);
		Assert.Same(backgrounds[1], background.material.mainTexture);
		Host.Step();

		Assert.True(adjust.obj.activeSelf);
		Assert.Equal(1f - (0.75f / 10f + 0.05f), adjust.obj.transform.localScale.x, 4);
		Assert.Equal(4f / 3f, devices.aspect, 4);
		Assert.Equal(1024f - 102.4f, Camera.main.WorldToScreenPoint(pinned.transform.position).x, 1);
		Assert.Contains(random.material.mainTexture, randoms);
		Assert.True(flipped.material.mainTextureScale == new Vector2(-1f, -1f));
		Assert.Equal(0f, fading.material.color.a);
		Assert.True(FadeInEffect.fading);
		Host.Run(1f);
		Assert.InRange(fading.material.color.a, 0.2f, 0.3f);
		Assert.InRange(blink.GetComponent<GUITexture>().color.r, 0.1f, 0.9f);
		Assert.Equal(1f, blink.GetComponent<GUITexture>().color.a);
		Host.Run(2f);
		Assert.Equal(1f, fading.material.color.a);
		Assert.False(FadeInEffect.fading);

		Button hide = new GameObject("Close").AddComponent<Button>();
		hide.onClick.AddListener(panel.HidePanelMenu);
		hide.onClick.Invoke();
		Assert.False(panel.gameObject.activeSelf);
		panel.ShowPanelMenu();
		Assert.True(panel.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(1024, 768, SetupScale.AspectRatioExtended.iPhones, SetupScale.ScaleModeExtended.ScaleToFill, 1.125f, 1f)]
	[InlineData(960, 640, SetupScale.AspectRatioExtended.iPhones, SetupScale.ScaleModeExtended.ScaleToFit, 1f, 1f)]
	[InlineData(480, 320, SetupScale.AspectRatioExtended.iPad, SetupScale.ScaleModeExtended.ScaleToFill, 1f, 1f)]
	[InlineData(1280, 720, SetupScale.AspectRatioExtended.iPhones, SetupScale.ScaleModeExtended.ScaleToFit, 1f, 1f)]
	[InlineData(1024, 768, SetupScale.AspectRatioExtended.NAN, SetupScale.ScaleModeExtended.ScaleToFit, 1f, 1f)]
	[InlineData(1024, 768, SetupScale.AspectRatioExtended.iPhones, SetupScale.ScaleModeExtended.NAN, 1f, 1f)]
	public void SetupScaleRescalesOnlyIPhoneArtOnAnIPad(int w, int h, SetupScale.AspectRatioExtended art, SetupScale.ScaleModeExtended mode, float x, float y)
	{
		Screen.width = w;
		Screen.height = h;
		SetupScale s = Load(() => Scaled(art, mode));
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
		adjustCamera2D adjust = Load(() =>
		{
			adjustCamera2D a = MainCamera().gameObject.AddComponent<adjustCamera2D>();
			a.obj = new GameObject("Board");
			a.obj.transform.localScale = new Vector3(1f, 1f, 3f);
			return a;
		});
		Host.Step();
		Assert.Equal(scale, adjust.obj.transform.localScale.x, 4);
		Assert.Equal(scale, adjust.obj.transform.localScale.y, 4);
		Assert.Equal(3f, adjust.obj.transform.localScale.z);
	}

	[Fact]
	public void PinnedObjectFollowsTheScreenWidth()
	{
		Screen.width = 1000;
		SetPositionObjectScreen pinned = Load(() =>
		{
			MainCamera();
			SetPositionObjectScreen p = new GameObject("Corner").AddComponent<SetPositionObjectScreen>();
			p.transform.position = new Vector3(1f, 2f, 10f);
			p.valueX = 20f;
			return p;
		});
		Host.Step();
		float y = Camera.main.WorldToScreenPoint(pinned.transform.position).y;
		Assert.Equal(950f, Camera.main.WorldToScreenPoint(pinned.transform.position).x, 1);
		Screen.width = 2000;
		Host.Step();
		Assert.Equal(1900f, Camera.main.WorldToScreenPoint(pinned.transform.position).x, 1);
		Assert.Equal(y, Camera.main.WorldToScreenPoint(pinned.transform.position).y, 1);
	}

	[Fact]
	public void PinnedObjectIsRemovedOutsideTheGooglePlayBuild()
	{
		GamePlay.androidversion = AndroidVersion.KindleFireVersion;
		Load(() => { MainCamera(); return new GameObject("Corner").AddComponent<SetPositionObjectScreen>(); });
		Host.Step();
		Assert.Null(GameObject.Find("Corner"));
	}

	[Theory]
	[InlineData(7, 1)]
	[InlineData(2, 2)]
	[InlineData(-1, 0)]
	public void ChapterBackgroundWrapsTheLevel(int level, int index)
	{
		GameGUI.globalLevel = level;
		Texture[] backgrounds = Textures(3);
		Renderer r = Load(() => { Renderer m = Shown<SetChapterBackground>("Background"); m.GetComponent<SetChapterBackground>().backgrounds = backgrounds; return m; });
		Assert.Same(backgrounds[index], r.material.mainTexture);
	}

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
		Host.Run(2.9f);
		Assert.Equal(0f, r.material.color.a);
		Host.Run(3.6f);
		Assert.Equal(1f, r.material.color.a);
		Assert.Same(credits[0], r.material.mainTexture);
		Host.Run(4f);
		Assert.Same(credits[1], r.material.mainTexture);
		Assert.InRange(r.material.color.a, 0.01f, 0.5f);
		Host.Run(6f);
		Assert.Same(credits[0], r.material.mainTexture);
	}
}
