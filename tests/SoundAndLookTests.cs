/*
 * Checks sounds, mute, localized components, frame-rate caps and text outlines from a fresh run.
 * Tests read AudioManager's track map and AudioSource components, PlayerPrefs, sprite names and
 * Application.targetFrameRate after stepped waits.
 */
using Lean;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundAndLookTests
{
	static AudioSource Track(string name) { return AudioManager.instance.track[name]; }

	[Fact]
	public void ButtonsPlayTheirTrackAtAVariedPitchAndUnknownSoundsLogAnError()
	{
		Play.Fresh("wait 1", "click Levels");
		Assert.Equal(new[] { "Button", "Switch", "Handle", "Lock", "Chicken" }, AudioManager.instance.track.Keys);
		// Tracks map onto the manager's AudioSource components in the order of the keys above, so
		// Lock, the fourth key, is component 3.
		Assert.Same(AudioManager.instance.GetComponents<AudioSource>()[3], Track("Lock"));
		Assert.True(Track("Button").isPlaying);
		// Clicking Levels played the Button track, with its pitch varied within 0.85 to 1.15.
		Assert.InRange(Track("Button").pitch, 0.85f, 1.15f);
		AudioManager.instance.StopSound("Button");
		Assert.False(Track("Button").isPlaying);
		var console = System.Console.Out;
		var log = new System.IO.StringWriter();
		System.Console.SetOut(log);
		AudioManager.instance.PlaySound("Bell");
		System.Console.SetOut(console);
		// An unknown name plays nothing and prints this error line, which is caught by redirecting
		// Console.Out around the call.
		Assert.Equal("Error: AudioManager: Unable to play sound: Bell.", log.ToString().Trim());
	}

	[Fact]
	public void MuteSavesTheVolumeAndANewSceneStartsMuted()
	{
		Play.Fresh("wait 1", "click Mute");
		Assert.Equal(0f, PlayerPrefs.GetFloat("VolumeLevel", 1));
		Assert.All(AudioManager.instance.GetComponents<AudioSource>(), s => Assert.Equal(0f, s.volume));
		Assert.Equal("SoundOff", GameObject.Find("Mute").GetComponent<Image>().sprite.name);
		Play.Then("click New", "wait 1");
		// The Chicken track's volume in the new scene is still 0, so mute carries over through the
		// saved VolumeLevel.
		Assert.Equal(0f, Track("Chicken").volume);
		Assert.Equal("SoundOff", GameObject.Find("Mute").GetComponent<Button>().spriteState.highlightedSprite.name);
		Play.Then("click Mute");
		Assert.Equal(1f, Track("Switch").volume);
		Assert.Equal("SoundOn", GameObject.Find("Mute").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void LocalizedComponentsTakeTheirTranslationOrTheFallback()
	{
		Play.Fresh("wait 1");
		var flag = new Sprite { name = "Flag" };
		var anthem = new AudioClip { name = "Anthem" };
		var phrase = new LeanPhrase { Name = "Flag" };
		phrase.AddTranslation("English").Object = flag;
		LeanLocalization.Instance.Phrases.Add(phrase);
		var voice = new LeanPhrase { Name = "Anthem" };
		voice.AddTranslation("English").Object = anthem;
		LeanLocalization.Instance.Phrases.Add(voice);

		var g = new GameObject("Localized");
		var image = g.AddComponent<Image>();
		var renderer = g.AddComponent<SpriteRenderer>();
		var source = g.AddComponent<AudioSource>();
		var text = g.AddComponent<Text>();
		g.AddComponent<LeanLocalizedImage>().PhraseName = "Flag";
		g.AddComponent<LeanLocalizedSpriteRenderer>().PhraseName = "Flag";
		g.AddComponent<LeanLocalizedAudioSource>().PhraseName = "Anthem";
		var localizedText = g.AddComponent<LeanLocalizedText>();
		localizedText.PhraseName = "Quit";
		// The assertions below read the components on g itself after one 0.02-second wait, by
		// which time the localized components have applied their phrases.
		Object.Instantiate(g);
		Play.Then("wait 0.02");
		Assert.Same(flag, image.sprite);
		Assert.Same(flag, renderer.sprite);
		Assert.Same(anthem, source.clip);
		Assert.Equal("Quit", text.text);

		localizedText.SetPhraseName("Missing");
		// A missing phrase leaves the text unchanged while AllowFallback is off. With it on,
		// FallbackText replaces the text, and the image takes FallbackSprite the same way.
		Assert.Equal("Quit", text.text);
		localizedText.AllowFallback = true;
		localizedText.FallbackText = "?";
		localizedText.SetPhraseName("Missing");
		Assert.Equal("?", text.text);
		var spare = new Sprite();
		var localizedImage = g.GetComponent<LeanLocalizedImage>();
		localizedImage.AllowFallback = true;
		localizedImage.FallbackSprite = spare;
		localizedImage.SetPhraseName("Missing");
		Assert.Same(spare, image.sprite);
	}

	[Fact]
	public void FrameRateIsUncappedWhileAnimatingElseHighInMenuLowInPuzzle()
	{
		Play.Fresh("wait 0.5");
		// Half a second in, the intro is still animating and the cap is -1, meaning uncapped; at
		// 1.5 seconds the menu caps the rate at 80.
		Assert.Equal(-1, Application.targetFrameRate);
		Play.Then("wait 1");
		Assert.Equal(80, Application.targetFrameRate);
		Play.Then("click New", "wait 3");
		// In the puzzle the cap drops to 10. A switch click uncaps it until the 5-second wait has
		// let its animation finish.
		Assert.Equal(10, Application.targetFrameRate);
		Play.Then("click Switch 1");
		Play.Then("wait 0.02");
		Assert.Equal(-1, Application.targetFrameRate);
		Play.Then("wait 5");
		Assert.Equal(10, Application.targetFrameRate);
	}

	[Fact]
	public void OutlineScalesWithTheScreenHeight()
	{
		PuzzleTests.Level(1);
		var outline = GameObject.Find("LevelNumberText").GetComponent<Outline>();
		Assert.Equal(new Vector2(12.8f, 12.8f), outline.effectDistance);
		// The outline colour is black: its red, green and blue add up to 0.
		Assert.Equal(0f, outline.effectColor.r + outline.effectColor.g + outline.effectColor.b);
	}
}
