/*
 * Exercises the hero, the fairy and the scripted zones and choice points of the P2 scenes. Each
 * object is built inactive, configured through a callback and only then activated. The test then
 * steps whole frames of 1/30 s and checks positions, speeds and states. Make is the common
 * builder; Sub, Ctl and Anim wrap it with the fields each controller kind needs, and Leap reuses
 * Sub to measure one jump. Each test gets a fresh class instance, so the constructor clears the
 * host before every test.
 */
using System;
using UnityEngine;
using Xunit;
using A = SousControleurScript.eAction;
using FO = SousControleurScript.eForceOrientation;

public class P2Tests
{
	public P2Tests() { Host.Clear(); }

	// The rocks move along local z: turned 90 degrees about x, local -z is world up.
	static readonly Quaternion Q = new Quaternion(0.7071068f, 0, 0, 0.7071068f);

	static void F(int n) { Scene.Frames(n); }

	/// <summary>
	/// Sets the transform directly instead of moving through the CharacterController, so the next
	/// frame sees the hero already inside or outside a trigger.
	/// </summary>
	static void Go(Component c, float x) { c.transform.position = new Vector3(x, 0, 0); }

	/// <summary>
	/// Setup runs while the object is still inactive, so the Awake and OnEnable of T see the
	/// configured fields. A positive box adds a cubic trigger of that edge length before T is
	/// added; zero leaves the object without any collider.
	/// </summary>
	static T Make<T>(Action<T> s = null, float x = 0, float y = 0, float box = 0) where T : Component, new()
	{
		GameObject g = Scene.Obj(typeof(T).Name, x, y);
		if (box > 0) g.Trigger(box);
		T c = g.Add(s);
		Scene.Activate(g);
		return c;
	}

	/// <summary>
	/// The action is assigned before the optional setup, so the setup can read it or override it.
	/// </summary>
	static SousControleurScript Sub(A a, Action<SousControleurScript> s = null)
	{
		return Make<SousControleurScript>(k => { k.Action = a; if (s != null) s(k); });
	}

	/// <summary>
	/// Orientation is set to Gauche before the caller's setup runs, so a setup may override it, as
	/// the away choice point does with Droite. With shown false the object gets no MeshRenderer.
	/// </summary>
	static ControleurChoixScript Ctl(Action<ControleurChoixScript> s, bool shown = true)
	{
		return Make<ControleurChoixScript>(k =>
		{
			if (shown) k.gameObject.Add<MeshRenderer>();
			k.Orientation = ControleurChoixScript.eOrientation.Gauche;
			s(k);
		});
	}

	/// <summary>
	/// A nine-second clip outlasts every frame count these tests step. When ev is given, the clip
	/// also gets an event calling that function at 0.5 s, which is fifteen frames in.
	/// </summary>
	static Animation Anim(string clip, Action<Animation> s, float x = 0, float box = 0, string ev = null)
	{
		var c = new AnimationClip { name = clip, length = 9 };
		if (ev != null) c.AddEvent(new AnimationEvent { functionName = ev, time = 0.5f });
		return Make<Animation>(k => { k.clip = c; s(k); }, x, 0, box);
	}

	[Fact]
	public void Job05_FairyFollowsTheMouseDriftsHurtAndObeys()
	{
		P2DynamicFeeScript f = Scene.Fairy();
		Transform t = f.transform;
		// With the mouse over world (1, 0), one frame gives a magnitude of 10 and x = 1/3, that is
		// 10 units per second times Dt.
		Scene.Mouse(1, 0);
		F(1);
		Assert.Equal(10, f.GetMagnitude(), 3);
		Assert.Equal(1 / 3f, t.position.x, 3);
		// SetCurrentDirection is called while the fairy still heads to +x. With hurt set for 0.5
		// s, the jump of the mouse to x = -5 does not turn it: ten frames add 10 × 10/30 = 10/3,
		// taking x from 1/3 to 11/3.
		f.SetCurrentDirection();
		f.SetHurt(true);
		f.SetCompteurHurt(0.5f);
		Scene.Mouse(-5, 0);
		F(10);
		Assert.Equal(11 / 3f, t.position.x, 3);
		// Twenty frames are about 0.67 s, past the 0.5 s hurt counter, so hurt has cleared.
		F(10);
		Assert.False(f.GetHurt());
		// A forced direction of (0, 3, 0) moves the fairy at 3 units per second whatever the mouse
		// does, so ten frames raise y by exactly 1.
		f.SetForceDirection(true);
		f.SetMoveDirection(new Vector3(0, 3, 0));
		float y = t.position.y;
		F(10);
		Assert.Equal(y + 1, t.position.y, 3);
		// With movement off and the fairy invisible, scale reaches 2 after five frames and 3 by
		// frame 20. Meanwhile y stays put, the magnitude is 0 and the renderer is off.
		f.CanMove = false;
		f.Invisible = true;
		f.ChangeSizeGrow(3, 6);
		Vector3 p = t.position;
		F(5);
		Assert.Equal(2, t.localScale.x, 2);
		F(15);
		Assert.Equal(p.y, t.position.y);
		Assert.Equal(0, f.GetMagnitude());
		Assert.False(f.renderer.enabled);
		Assert.Equal(3, t.localScale.x, 3);
	}

	[Fact]
	public void Job07_HeroFallsJumpsIsDrivenAndCarriesCreatures()
	{
		// The hero starts 3 units up and must land on y = 0 within 30 frames, which also sets the
		// grounded flag.
		P2DynamicPlayerScript h = Scene.Hero(0, 3);
		Transform t = h.transform;
		F(30);
		Assert.True(h.GetIsGrounded());
		Assert.Equal(0, t.position.y);
		h.Jump(6);
		F(2);
		Assert.True(t.position.y > 0 && !h.GetIsGrounded());
		F(30);
		// Under control at speed 2, 15 frames (half a second) put him at x = 1, one unit from the
		// origin.
		h.SetControle(true);
		h.ChangeSpeed(2);
		h.NewMoveDirection(-1, 9, false);
		F(15);
		Assert.Equal(1, t.position.x, 3);
		// Getting from x = 1 back to 0 in ten frames means 3 units per second on this leg.
		h.NewMoveDirection(1, 3, true);
		F(10);
		Assert.Equal(0, t.position.x, 3);
		// Once control is dropped he stays at x = 0 for five frames, so the last direction is not
		// kept.
		h.SetControle(false);
		F(5);
		Assert.Equal(0, t.position.x, 3);
		// One stuck creature takes speed from 2 to 1 and sets attitude douleur; unsticking it
		// restores speed 2 and attitude static.
		h.BestioleCollee(1);
		Assert.Equal(1, h.speed);
		Assert.Equal("douleur", h.GetAttitude());
		h.BestioleDecollee(1);
		Assert.Equal(2, h.speed);
		Assert.Equal("static", h.GetAttitude());
		h.SetRenderer(false);
		Assert.False(h.renderer.enabled);
	}

	[Fact]
	public void Job08_ChoicePointsDriveTheHeroByHeadAngle()
	{
		P2DynamicPlayerScript h = Scene.Hero();
		Scene.MainCamera();
		h.AngleTete = "haut";
		// The chain a, b, c, d is built backwards so that each ProchainControleurChoix points at
		// an object that already exists. Only a is built with a renderer.
		var d = Ctl(k => { k.ignoreIsControled = true; k.RelationHaut = Sub(A.NeRienFaire).gameObject; }, false);
		var c = Ctl(k => { k.RelationBas = Sub(A.Grimper).gameObject; k.ProchainControleurChoix = d.gameObject; }, false);
		var b = Ctl(k => { k.RelationDroit = Sub(A.Ramper, s => s.RamperSpeed = 0.3f).gameObject; k.ProchainControleurChoix = c.gameObject; }, false);
		var a = Ctl(k => { k.UseOneTime = true; k.RelationHaut = Sub(A.Sauter, s => s.jumpSpeed = 6).gameObject; k.ProchainControleurChoix = b.gameObject; });
		// Within five frames a has acted once and been destroyed, so Unity's null check is true.
		// By then b is enabled, the hero is under control and the Sauter action with jumpSpeed 6
		// has lifted him.
		F(5);
		Assert.True(a == null && b.enabled && h.GetControle());
		Assert.True(h.transform.position.y > 0);
		// The forty frames carry him left past x = -1 and end his control with Etat normal.
		F(40);
		Assert.True(h.transform.position.x < -1);
		Assert.False(h.GetControle());
		Assert.Equal("normal", h.Etat);
		// Head angle droit lets b run its Ramper action, which gives Etat ramper and speed 0.3.
		h.AngleTete = "droit";
		F(5);
		Assert.Equal("ramper", h.Etat);
		Assert.Equal(0.3f, h.speed);
		// Head angle bas lets c run Grimper, which sets attitude grimper and puts him back under
		// control.
		h.AngleTete = "bas";
		F(5);
		Assert.Equal("grimper", h.GetAttitude());
		Assert.True(h.GetControle());
		// d ignores control, so it acts while he is climbing. Its NeRienFaire action leaves Etat
		// normal, no control and speed 5.
		h.AngleTete = "haut";
		F(5);
		Assert.Equal("normal", h.Etat);
		Assert.False(h.GetControle());
		Assert.Equal(5, h.speed);
	}

	[Fact]
	public void Job09_SpawnedMonsterGoneTheBossLosesAndTheWinShows()
	{
		P2DynamicPlayerScript h = Scene.Hero();
		MeshRenderer win = Make<MeshRenderer>(k => k.enabled = false);
		// The boss counts one monster, and the spawner links its spawn to the boss. Destroying the
		// one spawned Monstre removes the boss and enables the win renderer within three frames.
		var boss = Sub(A.Boss, k => { k.BossNbrMonstres = 1; k.ObjectToActiveOnWin = win.gameObject; });
		var sp = Sub(A.Spawner, k => { k.ObjectToSpawn = Host.Prefab("Monstre"); k.MobBossMasterSCS = boss.gameObject; });
		sp.enabled = true;
		F(3);
		GameObject m = GameObject.Find("Monstre");
		Assert.NotNull(m);
		Assert.False(win.enabled);
		GameObject.Destroy(m);
		F(3);
		Assert.True(boss == null && win.enabled);
		// Enabled again with no spawn left, it gives the hero back his control.
		sp.enabled = true;
		F(2);
		Assert.False(h.GetControle() || sp.enabled);
	}

	[Fact]
	public void Job10_RockSinksThenMagicRockRisesAndGivesPlantPower()
	{
		P2DynamicPlayerScript h = Scene.Hero();
		P2DynamicFeeScript f = Scene.Fairy(5, 3);
		// The rock is turned by Q so that its sinking shows as falling y.
		MeshRenderer rock = Make<MeshRenderer>(k => k.transform.rotation = Q);
		var next = Sub(A.Spawner, k => k.ObjectToSpawn = Host.Prefab("Monstre"));
		// Enabling this action puts the hero in Etat ignore and creates the Part particles within
		// two frames.
		Sub(A.DisparaitreRoche, k => { k.RocheAFaireDisparaitre = rock.gameObject; k.ParticulesRoche = Host.Prefab("Part"); k.SonRoche = Host.Prefab("Son"); k.RocheMonstres = new[] { next.gameObject }; }).enabled = true;
		F(2);
		Assert.Equal("ignore", h.Etat);
		Assert.NotNull(GameObject.Find("Part"));
		// After 280 frames, about 9.3 s, the rock sits at y = -9. The linked spawner is then
		// enabled and has made a Monstre, the Part particles are gone and the hero is back to
		// normal.
		F(280);
		Assert.Equal(-9, rock.transform.position.y, 1);
		Assert.True(next.enabled && GameObject.Find("Monstre") && GameObject.Find("Part") == null);
		Assert.Equal("normal", h.Etat);
		// A rock with nothing linked gives the hero back his control once sunk.
		Sub(A.DisparaitreRoche, k => { k.RocheAFaireDisparaitre = Make<MeshRenderer>(r => r.transform.rotation = Q).gameObject; k.ParticulesRoche = k.SonRoche = Host.Prefab("P"); k.RocheMonstres = new GameObject[0]; }).enabled = true;
		F(280);
		Assert.False(h.GetControle());
		MeshRenderer touche = Make<MeshRenderer>(k => k.enabled = false);
		ParticleEmitter pe = Make<ParticleEmitter>();
		// The magic rock starts at y = -9 with a hidden renderer and a trigger of edge 2. It stays
		// there for three frames, and after its renderer is enabled it rises to y = 0 within 280
		// frames.
		var m = Make<RocheMagiqueScript>(k =>
		{
			k.gameObject.Add<MeshRenderer>(r => r.enabled = false);
			k.transform.rotation = Q;
			k.HerosTouche = touche.gameObject;
			k.ParticulePierre = pe.gameObject;
			k.ParticuleTerre = k.SonRoche = k.SonNouveauPouvoir = Host.Prefab("P");
		}, 0, -9, 2);
		F(3);
		Assert.Equal(-9, m.transform.position.y);
		m.renderer.enabled = true;
		F(280);
		Assert.Equal(0, m.transform.position.y, 1);
		// At the top the fairy has grown, the touched marker shows and the stone emitter emits.
		// Plant power comes only 160 frames later, when the fairy's scale is back to 1 and the
		// hero is visible and normal.
		Assert.True(f.transform.localScale.x > 1 && touche.enabled && pe.emit);
		Assert.False(f.PouvoirPlante);
		F(160);
		Assert.True(f.PouvoirPlante && h.renderer.enabled);
		Assert.Equal(1, f.transform.localScale.x);
		Assert.Equal("normal", h.Etat);
	}

	[Fact]
	public void Job11_ArmedJumpMarkerMakesTheHeroJumpOnce()
	{
		P2DynamicPlayerScript h = Scene.Hero();
		// The marker sits at x = 0.5 with no setup and overlaps the hero at the origin. Even so,
		// he stays on the ground until BeActive, then jumps and is grounded again within 60
		// frames.
		var g = Make<GizmoSauterScript>(null, 0.5f);
		F(3);
		Assert.Equal(0, h.transform.position.y);
		g.SendMessage("BeActive");
		F(2);
		Assert.True(h.transform.position.y > 0);
		F(60);
		Assert.True(h.GetIsGrounded());
	}

	[Fact]
	public void Job12_WrongHeadAngleScaresTheHeroUntilHeLeftAndTimeIsUp()
	{
		P2DynamicPlayerScript h = Scene.Hero();
		// The hero looks bas while the zone demands haut, and he is already under control moving
		// right.
		h.AngleTete = "bas";
		h.SetControle(true);
		h.NewMoveDirection(1, 1, true);
		Animation crow = Anim("Corbeau", k => { k.gameObject.Add<MeshRenderer>(); k.gameObject.Add<CorbeauScript>(); });
		crow["Corbeau"].time = 0;
		ParticleEmitter pe = Make<ParticleEmitter>();
		// The zone's trigger of edge 4 at the origin contains the hero; MinTimeToRun of 1 s is 30
		// frames.
		Make<P2ZoneDangerScript>(k =>
		{
			k.AngleTeteObligatoire = P2ZoneDangerScript.eAngleTete.haut;
			k.MinTimeToRun = 1;
			k.PlayObjects = true;
			k.ObjectToActive = new[] { crow.gameObject };
			k.ParticulesToActive = new[] { pe };
		}, 0, 0, 4);
		// Two frames in, Etat is ignore, the controller's velocity along x is -5, the crow plays
		// and the emitter runs at 10 to 20.
		F(2);
		Assert.Equal("ignore", h.Etat);
		Assert.Equal(-5, h.GetComponent<CharacterController>().velocity.x, 3);
		Assert.True(crow.isPlaying);
		Assert.True(pe.minEmission == 10 && pe.maxEmission == 20);
		// Dropping control does not end the fear: after 40 frames the crow still plays and he is
		// still in ignore.
		h.SetControle(false);
		F(40);
		Assert.True(crow.isPlaying && h.Etat == "ignore");
		h.SendMessage("isCanFuir");
		// Twenty frames after isCanFuir the crow and the emitter have stopped, but he stays in
		// ignore until 25 frames later.
		F(20);
		Assert.True(!crow.isPlaying && pe.maxEmission == 0 && h.Etat == "ignore");
		F(25);
		Assert.Equal("normal", h.Etat);
	}

	[Fact]
	public void Job13_RiskSlowsAndDarkensTheTrapFinishesItOrReloads()
	{
		// The hero starts at x = 10, outside every zone. The loader only records the index it is
		// given, so -1 means nothing has loaded.
		P2DynamicPlayerScript h = Scene.Hero(10);
		int lvl = -1;
		Host.LevelLoader = (n, i) => lvl = i;
		// Full white ambient light makes the darkening measurable: its red channel drops to 0
		// inside the risk zone.
		RenderSettings.ambientLight = new Color(1, 1, 1, 1);
		var r = Make<P2ZoneRisqueScript>(null, 0, 0, 6);
		// The risk trigger spans x from -3 to 3 and the trap's from 0.5 to 1.5. The trap animation
		// calls Finish at 0.5 s.
		Animation trap = Anim("Piege", k => k.gameObject.Add<P2ActiverPiegeScript>(p => p.ZoneRisque = r.gameObject), 1, 1, "Finish");
		// At x = -1.5 he is in the risk zone but off the trap, so he gets speed 0.5, darkness and
		// an Exclamation, with no trap animation.
		Go(h, -1.5f);
		F(1);
		Assert.Equal(0.5f, h.speed);
		Assert.Equal(0, RenderSettings.ambientLight.r);
		Assert.NotNull(GameObject.Find("Exclamation"));
		Assert.False(trap.isPlaying);
		Go(h, 10);
		F(1);
		Assert.Equal(2, h.speed);
		Assert.True(RenderSettings.ambientLight.r > 0 && GameObject.Find("Exclamation") == null);
		// At x = 1 he is on the trap, which plays its animation and slows him again. Twenty frames
		// pass the Finish event at frame 15; after it the zone is destroyed, speed is 2, the light
		// returns and still no level has loaded.
		Go(h, 1);
		F(1);
		Assert.True(trap.isPlaying && h.speed == 0.5f);
		F(20);
		Assert.True(r == null && h.speed == 2 && RenderSettings.ambientLight.r > 0);
		Assert.Equal(-1, lvl);
		// With the trap finished, moving to x = 3 loads level index 0 within two frames.
		Go(h, 3);
		F(2);
		Assert.Equal(0, lvl);
	}

	[Fact]
	public void Job14_SwampSlowsAndSinksUntilTheHeroLeaves()
	{
		P2DynamicPlayerScript h = Scene.Hero(10);
		MeshRenderer m = Make<MeshRenderer>(null, 0, -1);
		Make<ZoneMarecageScript>(k => k.Marais = m.gameObject, 0, 0, 2);
		Go(h, 0);
		// Thirty frames inside set speed 0.5 and sink the marsh, which starts at y = -1, below
		// -1.05. One frame outside brings speed to 1 and puts the marsh back at exactly -1.
		F(30);
		Assert.Equal(0.5f, h.speed);
		Assert.True(m.transform.position.y < -1.05f);
		Go(h, 10);
		F(1);
		Assert.Equal(1, h.speed);
		Assert.Equal(-1, m.transform.position.y);
	}

	/// <summary>
	/// A fresh Sauter sub-controller gets forced orientation o and is told the passed one, then
	/// enabled. The change in x after 60 frames (2 s) is returned, so calls can follow each other
	/// from wherever the last jump ended.
	/// </summary>
	static float Leap(P2DynamicPlayerScript h, FO o, float passed)
	{
		float x = h.transform.position.x;
		var s = Sub(A.Sauter, k => k.ForceOrientation = o);
		s.SetPlayerOrientation(passed);
		s.enabled = true;
		F(60);
		return h.transform.position.x - x;
	}

	[Fact]
	public void ForcedOrientationOverridesThePassedOne()
	{
		P2DynamicPlayerScript h = Scene.Hero();
		// Droite with passed 1 and Gauche with passed -1 each move him more than 1 their way. With
		// no forced orientation, a passed -1 still moves him more than 1 to the right.
		Assert.True(Leap(h, FO.Droite, 1) > 1);
		Assert.True(Leap(h, FO.Gauche, -1) < -1);
		Assert.True(Leap(h, FO.NoForceOrientation, -1) > 1);
	}

	[Fact]
	public void ChoicePointActsFacingAndFreeUnlessIgnoringControl()
	{
		P2DynamicPlayerScript h = Scene.Hero();
		Scene.MainCamera();
		h.AngleTete = "haut";
		GameObject s = Sub(A.Grimper).gameObject;
		// Facing Droite, this choice point does not act, even though its haut relation matches his
		// head angle.
		var away = Ctl(k => { k.Orientation = ControleurChoixScript.eOrientation.Droite; k.RelationHaut = s; });
		F(5);
		Assert.False(away.isActing);
		// With the hero under control, a plain choice point stays idle. One set to ignore control
		// acts, and with DesactivateAfterUse it disables itself within five frames.
		h.SetControle(true);
		var held = Ctl(k => k.RelationHaut = s);
		var free = Ctl(k => { k.RelationHaut = s; k.ignoreIsControled = k.DesactivateAfterUse = true; });
		free.enabled = true;
		F(5);
		Assert.False(held.isActing);
		Assert.True(free.isActing && !free.enabled);
	}

	[Fact]
	public void FearZoneSparesTheRightAngleUnlessDangerEverywhereAndMayGo()
	{
		P2DynamicPlayerScript h = Scene.Hero();
		h.AngleTete = "bas";
		// A zone left at its defaults does not frighten a hero looking bas.
		Make<P2ZoneDangerScript>(null, 0, 0, 4);
		F(3);
		Assert.Equal("normal", h.Etat);
		ParticleEmitter pe = Make<ParticleEmitter>();
		// This zone is destroyed within three frames and leaves the emitter's maximum at zero.
		var z = Make<P2ZoneDangerScript>(k => { k.DangerEverywhere = k.AutoDestroyAfterFear = k.PlayObjects = true; k.ParticulesToActive = new[] { pe }; k.ObjectToActive = new GameObject[0]; }, 0, 0, 4);
		F(3);
		Assert.True(z == null && pe.maxEmission == 0);
		// Gone while he is still inside: the fear's effects and the danger are off, and his flight ends with his fear time.
		h.SendMessage("isCanFuir");
		F(2);
		Assert.Equal("normal", h.Etat);
	}
}
