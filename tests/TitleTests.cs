/*
 * Drives the title, intro, help, map-change, ending, elevator and speed-run scripts through small
 * hand-built scenes. Objects are configured while inactive, activated, then stepped in whole
 * frames of 1/30 s, with mouse, keys and level loading fed through Input and Host. Clip and Ev
 * build animation clips whose events call the scripts' methods at set times. Zone and Enter place
 * a trigger and move the hero into it. Help builds the popup scene shared by three tests.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
	public TitleTests() { Host.Clear(); }

	static AnimationClip Clip(string name, float length, params AnimationEvent[] events)
	{
		var c = new AnimationClip { name = name, length = length };
		foreach (AnimationEvent e in events) c.AddEvent(e);
		return c;
	}

	/// <summary>
	/// Each Ev carries a function name, a time in seconds and an int parameter that defaults to 0.
	/// </summary>
	static AnimationEvent Ev(string f, float t, int i = 0) { return new AnimationEvent { functionName = f, time = t, intParameter = i }; }

	/// <summary>
	/// A trigger of the given edge at the origin, left inactive for the caller to add a script and
	/// activate.
	/// </summary>
	static GameObject Zone(float size = 2)
	{
		GameObject z = Scene.Obj("Zone");
		z.Trigger(size);
		return z;
	}

	/// <summary>
	/// Moves the hero directly and steps one frame, so entering or leaving a trigger is registered
	/// before the next check.
	/// </summary>
	static void Enter(Component hero, float x = 0)
	{
		hero.transform.position = new Vector3(x, 0, 0);
		Scene.Frames(1);
	}

	/// <summary>
	/// The hero starts at x = -5, away from trigger M at (3, 3). The mouse is put over M, so the
	/// fairy, starting at (0, 3), is drawn onto it within the ten frames. With clickOnItsFirstFrame
	/// the fairy starts on M and a click is released before the first frame.
	/// </summary>
	static P2DynamicPlayerScript Help(bool close, bool clickOnItsFirstFrame = false)
	{
		P2DynamicPlayerScript h = Scene.Hero(-5);
		Scene.Fairy(clickOnItsFirstFrame ? 3 : 0, 3);
		GameObject pop = Host.Prefab("Aide");
		pop.Add<AideScript>(a => { a.DontIgnore = true; a.CloseGame = close; });
		GameObject m = Scene.Obj("M", 3, 3);
		m.Trigger();
		m.Add<ActiverAideScript>(s => s.Aide = pop);
		Scene.Activate(m);
		Scene.Mouse(3, 3);
		if (clickOnItsFirstFrame) Input.ReleaseMouseButton(0);
		Scene.Frames(10);
		return h;
	}

	[Fact]
	public void Job01_TitleStartsTheIntroOnceAndShowsCredits()
	{
		GameObject cam = Scene.Obj("Cam");
		Animation anim = cam.Add<Animation>(a => a.clip = Clip("IntroductionCamera", 10));
		var credits = new Texture();
		GameObject t = Scene.Obj("Titre");
		GUITexture g = t.Add<GUITexture>(x => x.texture = new Texture());
		AudioSource music = t.Add<AudioSource>();
		// StartTimeOfAnimation 3 is where the ten-second intro clip starts: one frame after
		// return, its time is 3 + Dt.
		t.Add<EcranTitreScript>(s => { s.MyCamera = cam; s.StartTimeOfAnimation = 3; s.Credits = credits; });
		Scene.Activate(cam, t);
		// DoCredits swaps in the credits texture within 40 frames. A click brings back the other
		// texture, and the intro has not started.
		t.SendMessage("DoCredits");
		Scene.Frames(40);
		Assert.Same(credits, g.texture);
		Input.ReleaseMouseButton(0);
		Scene.Frames(40);
		Assert.NotSame(credits, g.texture);
		Assert.False(anim.isPlaying);
		Input.ReleaseKey("return");
		Scene.Frames(1);
		Assert.Equal(3 + Scene.Dt, anim["IntroductionCamera"].time, 3);
		// A further click and 70 frames only advance the clip to 3 + 71 × Dt, so it was not
		// restarted, and the music is silent.
		Input.ReleaseMouseButton(0);
		Scene.Frames(70);
		Assert.Equal(3 + 71 * Scene.Dt, anim["IntroductionCamera"].time, 3);
		Assert.Equal(0, music.volume);
	}

	[Fact]
	public void Job02_IntroEventsLightFadeMusicAndWakeTheTrunk()
	{
		GameObject title = Scene.Obj("T"), o = Scene.Obj("O"), tronc = Scene.Obj("Tronc");
		GUITexture tt = title.Add<GUITexture>(), cr = title.Add<GUITexture>(), clic = title.Add<GUITexture>(), aide = title.Add<GUITexture>(a => a.enabled = false);
		Animation oa = o.Add<Animation>(a => a.AddClip(Clip("Reveil", 10), "Reveil"));
		TroncFeeScript tr = tronc.Add<TroncFeeScript>();
		GameObject cam = Scene.Obj("Cam");
		Light light = cam.Add<Light>();
		AudioSource music = cam.Add<AudioSource>(a => a.volume = 0);
		cam.Add<IntroductionScript>(s => { s.MyLight = light; s.SpeedLight = 2; s.MaxLight = 3; s.credits = cr; s.clic = clic; s.EcranTitre = title; s.Objects = new[] { o }; s.IntroAnimations = new[] { "Reveil" }; s.TroncFee = tronc; s.SonReveil = Host.Prefab("Reveil"); s.Aide = aide; s.MusiqueSpeed = 1; });
		// The one-second clip fires SetActive and SetMenuOff at 0, then Instantiation,
		// SetActiveGameObject, ActiverAide and SetActiveGame every 0.1 s.
		Animation anim = cam.Add<Animation>(a => a.clip = Clip("IntroductionCamera", 1, Ev("SetActive", 0), Ev("SetMenuOff", 0), Ev("Instantiation", .1f), Ev("SetActiveGameObject", .2f), Ev("ActiverAide", .3f), Ev("SetActiveGame", .4f)));
		Scene.Activate(title, o, tronc, cam);
		anim.Play();
		// Forty-five frames are 1.5 s. By then the light has climbed to MaxLight 3 and stopped
		// below 3.1, and the three title textures have faded to alpha 0 with channels at 0.5. The
		// music plays at volume 1, Reveil runs, help is shown, the trunk is active and a Reveil
		// object exists.
		Scene.Frames(45);
		Assert.InRange(light.intensity, 3, 3.1f);
		Assert.True(tt.color.a <= 0 && cr.color.a == tt.color.a && clic.color.a == tt.color.a && tt.color.r == .5f && cr.color.g == .5f && clic.color.b == .5f);
		Assert.True(music.volume == 1 && music.isPlaying);
		Assert.True(oa.isPlaying && aide.enabled && tr.isActive);
		Assert.NotNull(GameObject.Find("Reveil"));
	}

	[Fact]
	public void Job03_UpwardMovesSummonTheFairyAndTheHero()
	{
		// The cursor starts visible so that its hiding can be checked.
		Screen.showCursor = true;
		Camera c = Scene.MainCamera();
		GameObject cam = c.gameObject, pos = Scene.Obj("Pos", 1, 1), map = Scene.Obj("Map"), fee = Host.Prefab("Fee"), hero = Host.Prefab("Heros"), tete = Host.Prefab("Tete");
		fee.tag = "Fee";
		fee.Trigger(.5f);
		fee.Add<MeshRenderer>();
		fee.Add<P2DynamicFeeScript>();
		hero.tag = "Player";
		hero.Add<CharacterController>();
		hero.Add<MeshRenderer>();
		hero.Add<P2DynamicPlayerScript>(p => p.Exclamation = Host.Prefab("E"));
		tete.Add<P2TeteScript>();
		tete.transform.parent = hero.transform;
		ChangeMapScript cm = map.Add<ChangeMapScript>();
		Scene.Activate(pos, map);
		cam.Add<Animation>(a => a.AddClip(Clip("HerosTombe", 1, Ev("ShowPlayer", 1)), "HerosTombe"));
		// TroncFee gets MinValueToPlay 3 and minY 300, with the fairy, hero and head taken from
		// prefabs. The camera's HerosTombe clip calls ShowPlayer at 1 s.
		cam.Add<TroncFeeScript>(s => { s.MinValueToPlay = 3; s.minY = 300; s.ParticuleFee = Host.Prefab("P"); s.Fee = fee; s.PositionParticules = s.PositionFee = s.HerosPosition = pos; s.MyCamera = cam; s.HerosPlayer = hero; s.MyOrthoCamera = c; s.ZoneMap = map; s.Aide = cam.Add<GUITexture>(); });
		cam.SendMessage("SetActive");
		// The mouse climbs from y = 100 to 600 in steps of 100, one frame each. The fairy is
		// absent before every step and appears only after the frame at 600.
		for (int y = 100; y <= 600; y += 100)
		{
			Assert.Null(GameObject.FindWithTag("Fee"));
			Input.mousePosition = new Vector3(400, y, 0);
			Scene.Frames(1);
		}
		P2DynamicFeeScript f = GameObject.FindWithTag("Fee").GetComponent<P2DynamicFeeScript>();
		P2DynamicPlayerScript h = GameObject.FindWithTag("Player").GetComponent<P2DynamicPlayerScript>();
		// The summoned hero starts hidden and in ignore with the cursor off. The fairy is handed
		// to the map and given the ortho camera.
		Assert.True(h.Etat == "ignore" && !h.renderer.enabled && !Screen.showCursor);
		Assert.Same(f.gameObject, cm.Fee);
		Assert.Same(c, f.OrthoCamera);
		// Ten frames later the fairy is hurt and has drifted right of and below Pos at (1, 1).
		// Twenty-five more frames clear the hurt and bring the hero back visible and normal.
		Scene.Frames(10);
		Vector3 at = f.transform.position;
		Assert.True(f.GetHurt() && at.x > 1 && at.y < 1);
		Scene.Frames(25);
		Assert.False(f.GetHurt());
		Assert.True(h.Etat == "normal" && h.renderer.enabled);
	}

	[Fact]
	public void Job04_StartFadeHoldsBlackThenFadesAndGoes()
	{
		GameObject g = Scene.Obj("Fondu");
		g.Add<FonduDepart>(s => s.noir = new Texture());
		Scene.Activate(g);
		// Host.Drawn records each GUI draw, and alpha reads the colour of the first Texture draw.
		// The black is fully opaque at frame 31, between 0.3 and 0.7 at frame 48, and the object
		// is gone by frame 68.
		System.Func<float> alpha = () => Host.Drawn.Find(d => d.What == "Texture").Colour.a;
		Scene.Frames(31);
		Assert.Equal(1, alpha());
		Scene.Frames(17);
		Assert.InRange(alpha(), .3f, .7f);
		Scene.Frames(20);
		Assert.True(g == null);
	}

	[Fact]
	public void Job22_HelpPopupHidesTheFairyAndHoldsTheHeroUntilAClick()
	{
		// M is destroyed and the Aide popup exists. While it shows, the hero is in ignore and the
		// fairy is hidden; one click restores both and destroys the popup within two frames.
		P2DynamicPlayerScript h = Help(false);
		Renderer fr = GameObject.FindWithTag("Fee").renderer;
		GameObject pop = GameObject.Find("Aide");
		Assert.True(GameObject.Find("M") == null && pop != null);
		Assert.True(h.Etat == "ignore" && !fr.enabled);
		Input.ReleaseMouseButton(0);
		Scene.Frames(2);
		Assert.True(h.Etat == "normal" && fr.enabled && pop == null);
	}

	[Fact]
	public void Job23_SignShowsFollowingHelpAfterDelayAndHintAppears()
	{
		P2DynamicPlayerScript h = Scene.Hero(-5);
		GameObject show = Scene.Obj("Show", 0, 3), sign = Zone();
		// ShowAide starts disabled with a 0.5 s delay, which is 15 frames, and the sign is given
		// it as AideToActive.
		show.Add<ShowAide>(s => { s.FollowPlayer = true; s.AidePrefab = Host.Prefab("Help"); s.BullePrefab = Host.Prefab("B"); s.TimeToActive = .5f; s.enabled = false; });
		sign.Add<PancarteScript>(s => s.AideToActive = show.GetComponent<ShowAide>());
		GameObject hint = Scene.Obj("Hint");
		hint.Add<MeshRenderer>(r => r.enabled = false);
		Tuto1Script tuto = hint.Add<Tuto1Script>();
		Scene.Activate(show, sign, hint);
		// Eleven frames after entering there is no Help yet; by 21 frames it exists.
		Enter(h);
		Scene.Frames(10);
		Assert.Null(GameObject.Find("Help"));
		Scene.Frames(10);
		GameObject help = GameObject.Find("Help");
		// Help follows the hero: with him at x = 1 it sits at x = 6.
		Enter(h, 1);
		Assert.Equal(6, help.transform.position.x, 3);
		Enter(h, -5);
		Scene.Frames(1);
		Assert.True(help == null);
		Assert.False(hint.renderer.enabled);
		// Tuto1 keeps the hint hidden for 25 frames after Activer and shows it by frame 35.
		tuto.Activer = true;
		Scene.Frames(25);
		Assert.False(hint.renderer.enabled);
		Scene.Frames(10);
		Assert.True(hint.renderer.enabled);
	}

	[Fact]
	public void Job24_MapChangeForcesTheFairyOutFadesAndLoads()
	{
		P2DynamicPlayerScript h = Scene.Hero(-5);
		P2DynamicFeeScript f = Scene.Fairy(0, 3);
		GameObject z = Zone(), fondu = Scene.Obj("N");
		Material m = fondu.Add<MeshRenderer>().material;
		m.color = new Color(0, 0, 0, 0);
		AudioSource zik = fondu.Add<AudioSource>();
		GUITexture load = fondu.Add<GUITexture>(l => l.enabled = false);
		// The loading texture sits on the same object that is passed as both FonduNoir and
		// Loading.
		z.Add<ChangeMapScript>(s => { s.FonduNoir = fondu; s.Zik = zik; s.NewMap = "Foret"; s.Fee = f.gameObject; s.ForceDirection = new Vector3(5, 0, 0); s.Loading = fondu; });
		Scene.Activate(z, fondu);
		string loaded = null;
		Host.LevelLoader = (n, i) => loaded = n;
		Enter(h);
		// Thirty frames after entry the fairy is past x = 4, the fade alpha and music volume are
		// both near 0.5, and nothing has loaded. Thirty-five frames later, Foret has been
		// requested and the loading texture shows.
		Scene.Frames(29);
		Assert.True(f.transform.position.x > 4);
		Assert.InRange(m.color.a, .45f, .55f);
		Assert.InRange(zik.volume, .45f, .55f);
		Assert.True(loaded == null && !load.enabled);
		Scene.Frames(35);
		Assert.True(loaded == "Foret" && load.enabled);
	}

	[Fact]
	public void Job25_EndZoneStopsBothFadesAndThanks()
	{
		P2DynamicPlayerScript h = Scene.Hero(-5);
		P2DynamicFeeScript f = Scene.Fairy(0, 3);
		GameObject z = Zone(), fondu = Scene.Obj("N");
		Material m = fondu.Add<MeshRenderer>().material;
		m.color = new Color(0, 0, 0, 0);
		GUIText text = fondu.Add<GUIText>();
		z.Add<ZoneFinScript>(s => { s.FonduNoir = fondu; s.ZeText = text; });
		Scene.Activate(z, fondu);
		Enter(h);
		// The mouse moves to (4, 3) after entry, yet the fairy stays at x = 0 with CanMove off.
		// After 30 frames the hero is in ignore, the fade is opaque and the text opens with the
		// thanks.
		Scene.Mouse(4, 3);
		Scene.Frames(30);
		Assert.True(h.Etat == "ignore" && !f.CanMove && f.transform.position.x == 0);
		Assert.True(m.color.a >= 1);
		Assert.StartsWith("Thank you for playing", text.text);
	}

	[Fact]
	public void Job26_ElevatorCutsceneBringsTheHeroBack()
	{
		P2DynamicPlayerScript h = Scene.Hero(-5);
		// X fills the fake player, elevator, door, fade and smoke roles, and its transform serves
		// as camera and both cogs. F2 at x = 8 is the second fake player.
		GameObject z = Zone(), x = Scene.Obj("X"), faux2 = Scene.Obj("F2", 8);
		x.Add<MeshRenderer>();
		x.Add<Animation>();
		x.Add<ParticleEmitter>();
		faux2.Add<MeshRenderer>();
		faux2.Add<Animation>();
		Transform t = x.transform;
		z.Add<ZoneAscenseur>(s => { s.FauxPlayer = s.Ascenseur = s.Porte = s.FonduNoir = s.Smoke = x; s.FauxPlayer2 = faux2; s.MainCamera = s.Rouage1 = s.Rouage2 = t; s.SonDeconne = Host.Prefab("S"); });
		Scene.Activate(z, x, faux2);
		Enter(h);
		// Sixty frames after entry the hero is hidden and in ignore. After 250 more he is visible
		// and normal at F2's x = 8, and F2 is hidden.
		Scene.Frames(60);
		Assert.True(h.Etat == "ignore" && !h.renderer.enabled);
		Scene.Frames(250);
		Assert.True(h.Etat == "normal" && h.renderer.enabled && !faux2.renderer.enabled);
		Assert.Equal(8, h.transform.position.x, 3);
	}

	[Fact]
	public void Job27_SpeedRunTimerAndDemoKeys()
	{
		GameObject g = Scene.Obj("G");
		GUIText text = g.Add<GUIText>(t => t.text = "x");
		g.Add<SpeedRunScript>();
		g.Add<DEMOScript>(d => { d.QuitKey = KeyCode.Q; d.RestartKey = KeyCode.R; });
		Scene.Activate(g);
		// The text is emptied within 30 frames while the timer is off. After SetGo and 45 frames
		// (1.5 s) it reads 1.
		Scene.Frames(30);
		Assert.Equal("", text.text);
		g.SendMessage("SetGo", true);
		Scene.Frames(45);
		Assert.Equal("Speed run : 1", text.text);
		// Holding Q asks the host to quit and holding R loads Maison, each within one frame.
		Input.Hold(KeyCode.Q);
		Scene.Frames(1);
		Assert.True(Host.QuitRequested);
		Input.Hold(KeyCode.R);
		Scene.Frames(1);
		Assert.Equal("Maison", Application.loadedLevelName);
	}

	[Fact]
	public void Rule_ClosingHelpQuitsTheGameAndKeepsThePopup()
	{
		// With CloseGame on, the closing click asks to quit, and the Aide popup is not destroyed.
		Help(true);
		Input.ReleaseMouseButton(0);
		Scene.Frames(2);
		Assert.True(Host.QuitRequested);
		Assert.NotNull(GameObject.Find("Aide"));
	}

	[Fact]
	public void Rule_AClickOnThePopupsFirstFrameClosesIt()
	{
		// The click released before the first frame still closes the popup within the ten frames
		// Help steps. The hero is left normal and the fairy visible.
		P2DynamicPlayerScript h = Help(false, true);
		Assert.True(h.Etat == "normal" && GameObject.FindWithTag("Fee").renderer.enabled);
		Assert.Null(GameObject.Find("Aide"));
	}
}
