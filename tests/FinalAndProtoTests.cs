/*
 * Tests the hero's state machine in PlayerScript (stunning, noticing, fleeing, crying, losing and
 * save points), the zones and watchers that drive it, the prototype fairy-and-hero scripts, and
 * several small effect and editor-marker scripts. The helpers store the last fairy and hero they
 * build in F and P, and the tests move F to set where the hero looks. Host.LevelLoader stands in
 * for loading a level, so a test can either record a loss or rebuild the scene as if the level
 * were reloaded. Every object is configured before it is activated, and its effects are checked
 * after a counted number of frames.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using S = PlayerScript.eState;
using A = PlayerScript.eAngleTete;

public class FinalAndProtoTests
{
	public FinalAndProtoTests() { Host.Clear(); }

	/// <summary>
	/// The fairy object from the last Hero or Proto call. Its height relative to the hero decides
	/// which way he looks in the gaze and danger tests.
	/// </summary>
	GameObject F;
	PlayerScript P;

	/// <summary>
	/// The fairy, tagged "Fee", is placed at (fx, fy) and the Player-tagged hero at x. FSMAssommer
	/// starts disabled, holding the given stars prefab. Both are activated together once every
	/// field is set.
	/// </summary>
	PlayerScript Hero(float x, float fx, float fy = 1, GameObject e = null)
	{
		F = Scene.Obj("Fee", fx, fy, "Fee");
		GameObject h = Scene.Obj("Heros", x, 0, "Player");
		h.Add<CharacterController>();
		h.Add<AudioSource>();
		h.Add<FSMAssommer>(a => { a.enabled = false; a.Etoiles = e; });
		P = h.Add<PlayerScript>();
		Scene.Activate(F, h);
		return P;
	}

	void Level(float x, float fx, float save, int n)
	{
		// The loader ignores which level is asked for and rebuilds this same level, and that
		// reinstalls the loader. A loss therefore reloads the level as often as it happens, while
		// any save state kept outside the scene survives.
		Host.LevelLoader = (a, i) => Level(x, fx, save, n);
		// The save zone is activated before the hero is created, so it is already in place when he
		// starts walking.
		Zone(save, 1).Add<ZoneSavePoint>(s => s.SaveNumber = n).gameObject.active = true;
		Hero(x, fx);
	}

	static void At(Component c, float x, float y = 0) { c.transform.position = new Vector3(x, y, 0); }

	static GameObject Zone(float x, float size)
	{
		GameObject z = Scene.Obj("Zone", x);
		z.Trigger(size);
		return z;
	}

	[Fact]
	public void Job28_SpiderStunsThenLosesTheGame()
	{
		bool lost = false;
		Host.LevelLoader = (n, i) => lost = true;
		PlayerScript p = Hero(0, 0, 1, Host.Prefab("Etoiles"));
		FSMAssommer f = p.GetComponent<FSMAssommer>();
		GameObject s = Scene.Obj("Araignee", 1.5f);
		s.Add<MeshRenderer>();
		AraigneeScript a = s.Add<AraigneeScript>();
		Scene.Activate(s);
		// The spider 1.5 from the hero stuns him within 25 frames. Moving it to 9 lets him recover
		// in 40 frames, and bringing it back while he is recovering loses the game.
		Scene.Frames(25);
		Assert.Equal(S.Assommer, p.State);
		Assert.True(f.enabled && f.GetInvincible() && GameObject.Find("Etoiles") != null && !lost);
		At(a, 9);
		Scene.Frames(40);
		Assert.Equal(S.Attendre, p.State);
		Assert.True(!f.enabled && GameObject.Find("Etoiles") == null);
		At(a, 1.5f);
		Scene.Frames(40);
		Assert.True(lost);
	}

	[Fact]
	public void Job29_SleeperWakesOnAFastHeroAndCloses()
	{
		PlayerScript p = Hero(10, 20);
		Material g = new Material { mainTextureOffset = new Vector2(.5f, .5f) };
		GameObject z = Zone(10, 40);
		// VelocityMax is 5 and the material starts at offset (.5, .5). The asserts track the
		// offset changing with the hero's state, and the script turns off once the hero leaves the
		// 40-wide zone at x = 99.
		var b = z.Add<BestioleDormeurForcerLent>(s => { s.OeilGrand = g; s.OeilPetit = new Material(); s.VelocityMax = 5; s.enabled = false; });
		z.Add<MonstreDormeurDetector>();
		Scene.Activate(z);
		Scene.Frames(1);
		Assert.True(p.State == S.Remarquer && g.mainTextureOffset.x == 0);
		Scene.Frames(94);
		Assert.True(p.State == S.Pleurer && g.mainTextureOffset.y == .5f);
		Scene.Frames(65);
		Assert.True(p.State == S.Remarquer && g.mainTextureOffset.y == 0);
		At(p, 99);
		Scene.Frames(1);
		Assert.True(!b.enabled && g.mainTextureOffset.x == .5f);
	}

	[Fact]
	public void Job30_DangerZoneStartsTheFearChainOncePerVisit()
	{
		PlayerScript p = Hero(0, 0, 0);
		Zone(0, 40).Add<ZoneDangerScript>(z => z.AngleDanger = A.haut).gameObject.active = true;
		// With the fairy level with the hero (y = 0), the danger zone, whose angle is set to haut,
		// does nothing. Raising her to y = 3 starts the chain Remarquer, then Fuir (moving left by
		// 35 frames), then Pleurer.
		Scene.Frames(2);
		Assert.Equal(S.Attendre, p.State);
		At(F.transform, 0, 3);
		Scene.Frames(1);
		Assert.Equal(S.Remarquer, p.State);
		Scene.Frames(35);
		Assert.True(p.State == S.Fuir && p.transform.position.x < 0);
		Scene.Frames(60);
		Assert.Equal(S.Pleurer, p.State);
		Scene.Frames(60);
		// Bringing the fairy back to y = 1 ends the chain with the head straight, and the chain
		// does not start again while the hero stays in the zone.
		At(F.transform, 0, 1);
		Scene.Frames(5);
		Assert.True(p.State == S.Attendre && p.AngleTete == A.droit);
	}

	[Fact]
	public void Job31_EyesCloseFromTheHerosGaze()
	{
		PlayerScript p = Hero(0, 0, 3);
		Texture2D o = new Texture2D(), c = new Texture2D();
		var e = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			e[i] = Scene.Obj("Oeil");
			e[i].Add<MeshRenderer>();
			e[i].Add<OeilCacherScript>(s => { s.Ouvert = o; s.Fermer = c; });
		}
		GameObject z = Zone(0, 4);
		z.Add<SPOeilCacher>(s => { s.YeuxHaut = new[] { e[0] }; s.YeuxBas = new[] { e[1] }; });
		Scene.Activate(z);
		// Gives one letter per eye, the upper eye first: "F" if its texture is the closed one, "O"
		// if not.
		Func<string> t = () => string.Concat(e.Select(g => g.renderer.material.mainTexture == c ? "F" : "O"));
		Scene.Frames(2);
		Assert.Equal("FO", t());
		At(F.transform, 0, 1);
		Scene.Frames(2);
		Assert.Equal("FF", t());
		At(F.transform, 0, -1);
		Scene.Frames(2);
		Assert.Equal("OF", t());
		At(p, 9);
		Scene.Frames(1);
		// Once the hero is at 9, outside the 4-wide zone, both eyes open again whatever the
		// fairy's height.
		Assert.Equal("OO", t());
	}

	[Fact]
	public void Job32_MonstersPassWhileTheHeroIsAfraid()
	{
		PlayerScript p = Hero(0, 0);
		GameObject m = Scene.Obj("Monstres"), z = Zone(0, 2);
		m.Add<ParticleEmitter>().emit = false;
		ShowAide aide = Scene.Obj("Aide").Add<ShowAide>(a => { a.enabled = false; a.TimeToActive = 99; });
		z.Add<ZonePAssageMonstres>(s => { s.MonstresQuiPassent = m; s.AideToActive = aide; s.SoundToPlay = Host.Prefab("Son"); });
		z.Add<ZonePassageDetecterHeros>().enabled = false;
		Scene.Activate(m, aide.gameObject, z);
		Scene.Frames(1);
		Assert.True(p.State == S.Remarquer && m.particleEmitter.emit && aide.enabled && GameObject.Find("Son") != null);
		Scene.Frames(160);
		// After 160 frames the zone and the monsters are destroyed, and the help and the hero are
		// back to their resting state.
		Assert.True(p.State == S.Attendre && z == null && m == null && !aide.enabled);
	}

	[Fact]
	public void Job33_AfterALossTheHeroStartsAtTheSavePointHePassed()
	{
		// The hero starts at 0 with the fairy at 10 and reaches the save at 5 within 30 frames, so
		// the reload after the loss puts him at the save point, not at his start.
		Level(0, 10, 5, 7);
		Scene.Frames(30);
		P.Perdre();
		Scene.Frames(2);
		Assert.InRange(P.transform.position.x, 5, 5.5f);
	}

	[Fact]
	public void ASaveHoldsOnlyInTheLevelWhereItWasMade()
	{
		// The first level, loaded as "Araignee", has its save number 2 reached at 5. The second
		// level, "Sauvegarde2", uses the same number 2, yet the hero must stay near his own start
		// at -10.
		Host.LevelLoader = (a, i) => Level(0, 10, 5, 2);
		Application.LoadLevel("Araignee");
		Scene.Frames(31);
		Host.LevelLoader = (a, i) => Level(-10, -10, 15, 2);
		Application.LoadLevel("Sauvegarde2");
		Scene.Frames(2);
		Assert.InRange(P.transform.position.x, -10.5f, -9.5f);
	}

	[Fact]
	public void PlayerStateChainTimingAndLossBeforeAnySave()
	{
		// The save point at -20 is not reached in this test, so the loss at the end sends the hero
		// back to his start at 3.
		Level(3, -5, -20, 41);
		Scene.Frames(5);
		float x = P.transform.position.x;
		P.SetState(S.Remarquer);
		// Remarquer holds the hero still for at least 29 frames and changes to Fuir within 31. The
		// 60 frames of Fuir cover 15.5 to 16.5 units, and Pleurer lasts more than 58 but at most
		// 62 frames.
		Scene.Frames(29);
		Assert.True(P.State == S.Remarquer && P.transform.position.x == x);
		Scene.Frames(2);
		Assert.Equal(S.Fuir, P.State);
		Scene.Frames(60);
		Assert.Equal(S.Pleurer, P.State);
		Assert.InRange(P.transform.position.x - x, 15.5f, 16.5f);
		Scene.Frames(58);
		Assert.Equal(S.Pleurer, P.State);
		Scene.Frames(4);
		Assert.True(P.State == S.Attendre && !P.GetComponent<FSMAssommer>().enabled);
		P.Perdre();
		Scene.Frames(2);
		Assert.InRange(P.transform.position.x, 2.5f, 3);
	}

	ProtoPlayerScript Proto()
	{
		// The pointer is set to the origin before activation, so the prototype fairy starts over
		// her own position.
		Camera c = Scene.MainCamera();
		F = Scene.Obj("Fee", 0, 0, "Fee");
		F.Trigger(.5f);
		F.Add<ProtoFeeScript>(s => s.OrthoCamera = c);
		GameObject h = Scene.Obj("Heros", 0, 0, "Player");
		h.Add<CharacterController>();
		var p = h.Add<ProtoPlayerScript>(s => { s.Fee = F; s.JumpSound = s.HurtSound = Host.Prefab("Son"); });
		Scene.Mouse(0, 0);
		Scene.Activate(F, h);
		return p;
	}

	[Fact]
	public void Job34_ProtoHeroFollowsTheFairyAndIsKnockedBack()
	{
		Screen.showCursor = true;
		ProtoPlayerScript p = Proto();
		GameObject s = Scene.Obj("Forme");
		s.Add<ProtoFeeShapeScript>();
		Scene.Activate(s);
		Assert.False(Screen.showCursor);
		Scene.Mouse(5, 2);
		Input.HoldButton("Jump");
		Scene.Frames(45);
		// After 45 frames the fairy is within 0.05 of the pointer at (5, 2). The hero has walked
		// to about x = 3 and is still at y = 0, even though Jump was held.
		Vector3 f = F.transform.position, h = p.transform.position;
		Assert.True(Math.Abs(f.x - 5) + Math.Abs(f.y - 2) < .05f && h.y == 0);
		Assert.InRange(h.x, 2.8f, 3.3f);
		Assert.Equal(.875f, s.transform.position.x, 3);
		GameObject m = Zone(p.transform.position.x, 1);
		// The Monster-tagged trigger laid on the hero throws him back past x = -5 in a single
		// frame.
		m.tag = "Monstre";
		Scene.Activate(m);
		Scene.Frames(1);
		Assert.True(p.transform.position.x < -5);
	}

	[Fact]
	public void Job35_ProtoZonesUnlockSpeedAndDecorate()
	{
		ProtoPlayerScript p = Proto();
		GameObject u = Scene.Obj("Musique");
		AudioSource mu = u.Add<AudioSource>();
		GameObject msg = Host.Prefab("Msg"), fl = Host.Prefab("Fleur"), z = Zone(0, 2), b = Zone(3, 1), k = Zone(0, 1), g = Scene.Obj("Grimpante", 2, -3);
		msg.Add<ProtoMessageScript>();
		fl.Add<ProtoFleurScript>();
		Material mat = new Material();
		GameObject ramp = Scene.Obj("Ramper");
		z.Add<ProtoCanHitScript>(s => { s.PlayerMessage = msg; s.Musique = u; });
		z.Add<ProtoCanJumpScript>(s => { s.PlayerMessage = msg; s.Musique = u; });
		z.Add<ProtoCanRamperScript>(s => { s.PlayerMessage = msg; s.Musique = u; s.Ramper = ramp; });
		z.Add<ProtoSeeMonstersScript>(s => { s.PlayerMessage = msg; s.Musique = u; s.Monster = mat; });
		z.Add<ProtoIncreaseSpeedScript>(s => s.Musique = u);
		z.Add<ProtoEnvironnementScript>(s => s.Fleur = fl);
		z.Add<ProtoFeuillesScript>(s => s.Feuille = Host.Prefab("Feuille"));
		b.Add<ProtoChangeSpeedScript>();
		k.Add<ProtoCorbeauScript>(s => s.Corbeau = Host.Prefab("Corbeau"));
		g.Add<ProtoGrimpanteScript>();
		Scene.Activate(ramp, u, z, b, k, g);
		Assert.Equal(0, mat.color.a);
		Scene.Frames(1);
		// A single frame in the combined zone sets the music to 0.5, the speed to 12 and hitting
		// on, shows the monster material and destroys the crawl object.
		Assert.True(mu.volume == .5f && p.speed == 12 && F.GetComponent<ProtoFeeScript>().CanHitBool && mat.color.a > 0 && ramp == null);
		Assert.True(GameObject.Find("Msg") && GameObject.Find("Fleur") && GameObject.Find("Feuille") && GameObject.Find("Corbeau"));
		Scene.Mouse(6.5f, 0);
		Scene.Frames(15);
		// Near zone b at 3 the speed drops to 1 and the crow zone has moved right of 0.9. After 80
		// more frames the speed is 3, the crow zone is gone, and the message and flower have
		// expired.
		Assert.True(p.speed == 1 && k.transform.position.x > .9f);
		Scene.Frames(80);
		Assert.True(p.speed == 3 && k == null && !GameObject.Find("Msg") && !GameObject.Find("Fleur"));
		// The climbing plant's forward (z) axis has to point at the fairy within a distance of
		// 0.01.
		Assert.InRange(Vector3.Distance(g.transform.rotation * new Vector3(0, 0, 1), (F.transform.position - g.transform.position).normalized), 0, .01f);
		Input.HoldButton("Jump");
		Scene.Frames(2);
		Assert.True(p.transform.position.y > 0);
		// A flower that grows on the hero grows one more as he walks out of it, not one a frame.
		GameObject f2 = Host.Prefab("Fleur2");
		f2.Trigger(9);
		f2.Add<ProtoFleurScript>(s => s.Fleur = f2);
		GameObject.Instantiate(f2, p.transform.position, Quaternion.identity);
		Scene.Frames(10);
		Assert.Single(GameObject.FindObjectsOfType(typeof(ProtoFleurScript)));
		p.transform.position = new Vector3(20, 0, 0);
		Scene.Frames(2);
		Assert.Equal(2, GameObject.FindObjectsOfType(typeof(ProtoFleurScript)).Length);
	}

	[Fact]
	public void Job36_ProtoMonsterIsKilledByAFastLeftSwipe()
	{
		Proto().CanHit();
		GameObject m = Zone(-3, 5), c = Scene.Obj("Monstre", -3, 0, "Monstre");
		m.Add<Rigidbody>();
		m.Add<ProtoMonstreScript>(s => s.ExplosionSound = Host.Prefab("Boum"));
		c.transform.parent = m.transform;
		// The swipe goes from the origin, where Proto leaves the pointer, to -3, a fast move
		// leftward. It marks the child "Mort" and pushes the parent left, and the parent is
		// destroyed within 30 frames.
		Scene.Activate(m, c);
		Scene.Frames(2);
		Scene.Mouse(-3, 0);
		Scene.Frames(3);
		Assert.True(c.tag == "Mort" && m.transform.position.x < -3);
		Scene.Frames(30);
		Assert.True(m == null);
	}

	static Animation Clip(GameObject g, string n)
	{
		var a = g.Add<Animation>();
		a.clip = new AnimationClip { name = n, length = 2 };
		// A time of -1 cannot come from a random start in [0, 2], so the later InRange check shows
		// that each script set the time itself.
		a[n].time = -1;
		return a;
	}

	[Fact]
	public void Job37_ClipsCrowSoundAndAlpha()
	{
		GameObject a = Scene.Obj("A"), b = Scene.Obj("B"), c = Scene.Obj("C"), h = Scene.Obj("H", 5, 0, "Player"), z = Zone(0, 2), d = Scene.Obj("D"), e = Scene.Obj("E");
		Animation[] n = { Clip(a, "Default Take"), Clip(b, "Default Take"), Clip(c, "Corbeau") };
		a.Add<RandomAnimationTimeScript>();
		b.Add<AnimRandomStart>();
		b.Add<RandomAnimationTimeScriptSlow>();
		c.Add<MeshRenderer>().material.mainTextureOffset = new Vector2(1, 1);
		CorbeauScript k = c.Add<CorbeauScript>();
		h.Trigger();
		AudioSource au = z.Add<AudioSource>();
		au.volume = 0;
		z.Add<ZoneSonScript>();
		d.Add<MeshRenderer>().material.color = new Color(.2f, 0, 0, 1);
		e.Add<MeshRenderer>();
		d.Add<ApparitionDisparitionScript>(s => s.MyChildren = e);
		Scene.Activate(a, b, c, h, z, d);
		Assert.All(n, x => Assert.InRange(x[x.clip.name].time, 0, 2));
		Assert.Equal(.5f, n[1]["Default Take"].speed);
		k.Activation(true);
		Assert.True(n[2].isPlaying);
		k.Activation(false);
		// Turning the crow off stops its clip and resets the texture's x offset to 0.
		Assert.True(!n[2].isPlaying && c.renderer.material.mainTextureOffset.x == 0);
		At(h.transform, 0);
		Scene.Frames(8);
		// With the player in the zone at 0 the volume rises from 0 to about 0.5 in 8 frames. At 5
		// it falls to about 0.25.
		Assert.InRange(au.volume, .5f, .56f);
		At(h.transform, 5);
		Scene.Frames(8);
		Assert.InRange(au.volume, .25f, .28f);
		d.SendMessage("ControleAlpha", .3f);
		d.SendMessage("ControleAlphaInChildren", .7f);
		Color y = d.renderer.material.color;
		// ControleAlpha changes only the alpha, keeping red at 0.2, and ControleAlphaInChildren
		// sets the alpha on the MyChildren object.
		Assert.True(y.a == .3f && y.r == .2f && e.renderer.material.color.a == .7f);
	}

	[Fact]
	public void Job37_MouseFollowersLogsViewAndWaterMonster()
	{
		Scene.MainCamera();
		P2DynamicPlayerScript hero = Scene.Hero(0, 0);
		GameObject l = Scene.Obj("L"), y = Scene.Obj("Y"), v = Scene.Obj("V"), w = Scene.Obj("Eau");
		l.Add<BestioleLucioleScript>(s => s.Lumiere = l.transform);
		l.Add<CameraScript>();
		l.Add<SayHelloScript>();
		y.Add<CharacterController>();
		y.Add<Youpi>();
		v.Add<MeshRenderer>();
		ShowOnView sv = v.Add<ShowOnView>(s => s.enabled = false);
		w.Add<MonstreEauScript>();
		Scene.Activate(l, y, v, w);
		Scene.Mouse(0, 0);
		Scene.Frames(1);
		Assert.True(sv.enabled);
		var o = Console.Out;
		var t = new System.IO.StringWriter();
		// Console output is captured so that printed and logged lines can be searched. It is
		// restored before the assertions run.
		Console.SetOut(t);
		Scene.Mouse(3, 2);
		Scene.Frames(30);
		l.SendMessage("Hello");
		Console.SetOut(o);
		// This text matches Vector2's format of one decimal for each value.
		Assert.Contains("(180.0, 120.0)", t.ToString());
		Assert.Contains("name is L", t.ToString());
		Vector3 a = l.transform.position, b = y.transform.position;
		// Both pointer followers must end within a summed 0.02 of the pointer at (3, 2).
		Assert.True(Math.Abs(a.x - 3) + Math.Abs(a.y - 2) + Math.Abs(b.x - 3) + Math.Abs(b.y - 2) < .02f);
		At(v.transform, 9);
		Scene.Frames(1);
		Assert.False(sv.enabled);
		w.SendMessage("Etape1");
		Assert.True(hero.Etat == "ignore" && !hero.renderer.enabled);
	}

	[Fact]
	public void Job38_EditorMarkersDrawTheirGizmos()
	{
		Scene.Obj("S", 1).Add<SousControleurScript>(s => s.Action = SousControleurScript.eAction.Sauter);
		Scene.Obj("B", 2).Add<SousControleurScript>(s => s.Action = SousControleurScript.eAction.Boss);
		Scene.Obj("D", 3).Add<ZoneDangerScript>(s => s.AngleDanger = A.droit);
		Scene.Obj("H", 4).Add<ZoneDangerScript>();
		Scene.Obj("C", 5).Add<ControleurChoixScript>(s => { s.Orientation = ControleurChoixScript.eOrientation.Centre; s.RelationBas = Scene.Obj("R", 8); });
		Scene.Obj("M", 0, 5).Add<MonstreDormeurDetector>().transform.localScale = new Vector3(2, 3, 1);
		Host.DrawGizmos();
		// Each drawn gizmo becomes one string (what it is, its icon, position and extent), and the
		// checks below look for pieces of these strings.
		string d = string.Join(" ", Host.Drawn.Select(x => x.What + x.Icon + x.Where + x.Extent));
		foreach (string s in new[] { "jump.psd(1", "boss.psd(2", "png(3.0, 2", "png(4.0, -2", "Line(5.0, 0.0, 0.0)(2",
			"Line(5.0, 0.0, 0.0)(8", "Line(5.0, -1.0, 0.0)(8", "Cube(0.0, 5.0, 0.0)(2.0, 3" })
			Assert.Contains(s, d);
	}
}
