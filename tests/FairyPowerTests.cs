/*
 * Tests the fairy's powers against creatures, doors, plants, light plants, rope traps and points
 * of interest, in scenes built with the shared Scene and Host helpers. Each helper sets every
 * field of a new object before Scene.Activate, so the scripts start with their references already
 * in place. Host.Prefab objects serve as the originals that Instantiate copies. The tests then
 * drive play by moving the fairy and the pointer and stepping frames. Results are read back
 * through the hero's attitude, speed and target, through whether objects are active, through named
 * objects spawned into the scene, and through destroyed objects comparing equal to null.
 */
using UnityEngine;
using Xunit;

public class FairyPowerTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test and no scene
	/// state carries over from one test to the next.
	/// </summary>
	public FairyPowerTests() { Host.Clear(); }

	/// <summary>
	/// Places the fairy and the pointer on the same point and runs one frame, so the fairy acts on
	/// whatever is at (x, y) without a swipe across the scene.
	/// </summary>
	static void Put(P2DynamicFeeScript f, float x, float y = 0)
	{
		f.transform.position = new Vector3(x, y, 0);
		Scene.Mouse(x, y);
		Scene.Frames(1);
	}

	/// <summary>
	/// Builds a creature prefab with its controller and script on the root. The renderer sits on a
	/// "Sprite" child, or on the root when child is false. All six particle and sound fields share
	/// the one prefab "P".
	/// </summary>
	static GameObject BugPrefab(bool child = true)
	{
		GameObject b = Host.Prefab("Bestiole"), m = b, p = Host.Prefab("P");
		b.Add<CharacterController>();
		if (child) { m = Host.Prefab("Sprite"); m.transform.parent = b.transform; }
		m.Add<MeshRenderer>();
		b.Add<BestioleScript>(s => s.ParticulesExplose = s.ParticulesFeePropulse = s.ParticulesSonMort = s.ParticulesSonMPropulse = s.ParticulesSonDouleure = s.ParticulesMonstreAttaque = p);
		return b;
	}

	static BestioleScript Bug(float x, bool child = true)
	{
		// The original passed in is a GameObject, so Instantiate returns the root copy, and the
		// cast and GetComponent find the copied script.
		return ((GameObject)Object.Instantiate(BugPrefab(child), new Vector3(x, 0, 0), Quaternion.identity)).GetComponent<BestioleScript>();
	}

	static GameObject Mob(float x, bool red, ControleurDestructionScript k, bool paire = true)
	{
		// The first mob also creates a Player-tagged hero far off at x = -50, which any later mobs
		// share.
		if (GameObject.FindWithTag("Player") == null) Scene.Activate(Scene.Obj("Heros", -50, 0, "Player"));
		GameObject m = Scene.Obj("Mob", x);
		m.Trigger();
		m.Add<Animation>();
		m.Add<MeshRenderer>();
		m.Add<AraigneeScript>();
		m.Add<ComportementScript>();
		// The colour enum is cast from 1 for red and from 0 otherwise. A null controller leaves
		// Controleur null through the Object-to-bool test.
		m.Add<DestructibleScript>(d => { d.CouleurMob = (DestructibleScript.Couleur)(red ? 1 : 0); d.Controleur = k ? k.gameObject : null; d.IsPaire = paire; d.ExplosionNuages = Host.Prefab("Nuages"); });
		Scene.Activate(m);
		return m;
	}

	/// <summary>
	/// The controller is left inactive, so its mob arrays can be filled before the test activates
	/// it.
	/// </summary>
	static ControleurDestructionScript Ctl() { return Scene.Obj("Ctl").Add<ControleurDestructionScript>(); }

	static GameObject Door(float x)
	{
		GameObject d = Scene.Obj("Porte", x), e = Host.Prefab("Debris");
		d.Trigger();
		e.Add<ParticleEmitter>();
		d.Add<PorteScript>(p => { p.ParticulesPorte = e; p.SonPorte = Host.Prefab("SonPorte"); });
		Scene.Activate(d);
		return d;
	}

	/// <summary>
	/// The bubble object gets two clips, each 9 long and named after its own state, which the tests
	/// look up by name to see which one has started. danger is an optional prefab for the spot to
	/// spawn.
	/// </summary>
	static ObjetCapteurScript Spot(float x, GameObject danger = null)
	{
		GameObject t = Scene.Obj("Tuto"), o = Scene.Obj("Repere", x);
		var a = t.Add<Animation>();
		foreach (string n in new[] { "BulleApparait 5s", "BulleDisparait" }) a.AddClip(new AnimationClip { name = n, length = 9 }, n);
		var s = o.Add<ObjetCapteurScript>(c => { c.Tuto = t; c.PlaySound = Host.Prefab("Son"); c.DangerToInstantiate = danger; });
		Scene.Activate(t, o);
		return s;
	}

	[Fact]
	public void Job15_CreatureLeapsSticksIsSlappedOffAndStopsOffScreen()
	{
		var hero = Scene.Hero();
		var fee = Scene.Fairy(-6, 4);
		var bug = Bug(4); // sprite on a child: sticking hides it, which on the root would disable the script
		Scene.Frames(60);
		Assert.Equal("douleur", hero.GetAttitude());
		// The hero moves at 2.5 while the creature is stuck on him, against the 5 checked once he
		// is free.
		Assert.Equal(2.5f, hero.speed);
		Vector3 c = bug.transform.position;
		Assert.True(Vector3.Distance(c, hero.transform.position) <= 1);
		// The fairy starts 1.5 units left of the creature and the pointer is 0.5 units right of
		// it, so one frame carries the fairy 2 units across the creature.
		fee.transform.position = c - new Vector3(1.5f, 0, 0);
		Scene.Mouse(c.x + 0.5f, c.y);
		Scene.Frames(1);
		Assert.Equal("static", hero.GetAttitude());
		Assert.Equal(5f, hero.speed);
		Assert.True(bug == null);
		// Kept on the slap, a stuck creature shows itself again and its stuck form goes.
		Put(fee, -6, 4);
		var kept = Bug(4);
		kept.DestroyOnSlap = false;
		kept.ParticulesMonstreAttaque = Host.Prefab("Colle");
		Scene.Frames(60);
		// The "Colle" prefab in the scene and the hidden child renderer together show that the
		// creature is stuck.
		Assert.True(GameObject.Find("Colle") && !kept.GetComponentInChildren<Renderer>().enabled);
		c = kept.transform.position;
		fee.transform.position = c - new Vector3(1.5f, 0, 0);
		Scene.Mouse(c.x + 0.5f, c.y);
		Scene.Frames(1);
		Assert.True(!GameObject.Find("Colle") && kept.GetComponentInChildren<Renderer>().enabled && hero.speed == 5);
		// This creature has its renderer on the root and starts at -6. Once it is moved to -9, its
		// x must stay the same over the next five frames.
		var far = Bug(-6, false);
		Scene.Frames(1);
		far.transform.position = new Vector3(-9, 0, 0);
		Scene.Frames(1);
		float x = far.transform.position.x;
		Scene.Frames(5);
		Assert.Equal(x, far.transform.position.x);
	}

	[Fact]
	public void Job16_SuperFairyDestroysAColourGroupHitInARow()
	{
		var fee = Scene.Fairy(-4);
		fee.SuperFee = true;
		var k = Ctl();
		// b1 and b2 form the blue group, r the red group of one, and lone is a blue mob with no
		// controller. The fairy starts at x = -4, left of all of them.
		GameObject b1 = Mob(2, false, k), b2 = Mob(4, false, k), r = Mob(6, true, k), lone = Mob(8, false, null);
		k.MobsBleu = new[] { b1, b2 };
		k.MobsRouge = new[] { r };
		Scene.Activate(k.gameObject);
		var b1Act = b1.GetComponent<AraigneeScript>(); // the spider's behaviour, switched by ComportementScript
		Put(fee, 2);
		// One hit on b1 only switches off its spider behaviour. Hitting the red mob at 6 turns it
		// back on, and b1 and then b2 must be hit again in a row to remove the group.
		Assert.False(b1Act.enabled);
		Put(fee, 6);
		Assert.True(b1Act.enabled);
		Put(fee, 2);
		Assert.True(b1.active);
		Put(fee, 4);
		Assert.False(b1.active || b2.active);
		Assert.True(r.active && GameObject.Find("Nuages") != null);
		Put(fee, 8);
		Assert.False(lone.active);
	}

	[Fact]
	public void Job17_FastFairyBreaksTheDoorThrowingDebrisAlongItsMove()
	{
		Scene.Fairy();
		GameObject door = Door(3);
		Scene.Mouse(9, 0);
		Scene.Frames(2);
		Assert.True(door == null);
		// The three-decimal precision lets a rounding error in the debris speed still count as
		// 180.
		Assert.Equal(180f, GameObject.Find("Debris").particleEmitter.worldVelocity.x, 3);
		Assert.NotNull(GameObject.Find("SonPorte"));
	}

	[Fact]
	public void Job18_PlantGrowsWhenThePlantFairyStaysLongEnough()
	{
		Scene.Hero(-8);
		var fee = Scene.Fairy(-4);
		fee.PouvoirPlante = true;
		GameObject p = Scene.Obj("Plante"), e = Host.Prefab("Part");
		p.Trigger();
		p.Add<AudioSource>();
		e.Add<ParticleEmitter>();
		p.Add<PlanteGrimpanteScript>(s => s.ParticulesPlante = e);
		Scene.Activate(p);
		// Staying over the plant for 31 frames hides the fairy. Moving off to -4 for 61 frames
		// shows her again and leaves the plant at y = 0, and 151 frames back over it raise the
		// plant to between 10 and 10.2.
		Put(fee, 0);
		Scene.Frames(30);
		Assert.False(fee.renderer.enabled);
		Put(fee, -4);
		Scene.Frames(60);
		Assert.Equal(0f, p.transform.position.y);
		Assert.True(fee.renderer.enabled);
		Put(fee, 0);
		Scene.Frames(150);
		Assert.InRange(p.transform.position.y, 10f, 10.2f);
		Assert.True(fee.renderer.enabled);
	}

	[Fact]
	public void Job19_LightPlantMakesTheSuperFairy()
	{
		var fee = Scene.Fairy(-4);
		GameObject p = Scene.Obj("Lumiere");
		p.Trigger();
		p.Add<PlanteLumiereScript>();
		Scene.Activate(p);
		Scene.Frames(1);
		Assert.False(fee.SuperFee);
		Put(fee, 0);
		Assert.True(fee.SuperFee);
	}

	[Fact]
	public void Job20_RopeTrapCatchesTheHeroAndAFastFairyCutsHimFree()
	{
		var hero = Scene.Hero();
		var fee = Scene.Fairy(-3, 3);
		GameObject t = Scene.Obj("Piege", 3);
		t.Trigger();
		var r = t.Add<MeshRenderer>();
		var a = t.Add<Animation>();
		// The rope's fall clip lasts 1 and fires EndScript at 0.9, which is what hands the hero
		// back (state "normal", visible) after the cut.
		a.clip = new AnimationClip { name = "Piege", length = 9 };
		var fall = new AnimationClip { name = "HerosCordeTombe", length = 1 };
		fall.AddEvent(new AnimationEvent { functionName = "EndScript", time = 0.9f });
		a.AddClip(fall, fall.name);
		t.Add<PiegeCordeScript>();
		Scene.Activate(t);
		hero.transform.position = new Vector3(3, 0, 0);
		Scene.Frames(1);
		Assert.Equal("ignore", hero.Etat);
		Assert.False(hero.renderer.enabled);
		Assert.True(r.enabled && a.isPlaying);
		Scene.Frames(125);
		// After 125 frames caught, the fairy is set at 1.5 and the pointer at 4.5, a 3-unit move
		// across the trap at 3 within two frames, which starts the fall clip.
		Put(fee, 1.5f);
		Scene.Mouse(4.5f, 0);
		Scene.Frames(2);
		Assert.True(a["HerosCordeTombe"].time > 0);
		Scene.Frames(40);
		Assert.Equal("normal", hero.Etat);
		Assert.True(hero.renderer.enabled);
		Assert.False(r.enabled);
	}

	[Fact]
	public void Job21_PointOfInterestDrawsTheHeroAndTheDangerKindWaitsForPain()
	{
		var hero = Scene.Hero();
		Scene.Fairy(-6, 4);
		var s = Spot(-3);
		// The second spot lies at 20, out of the hero's reach until he is moved to 17, and it
		// carries the creature prefab as its danger.
		var d = Spot(20, BugPrefab());
		Scene.Frames(1);
		Assert.Same(s.gameObject, hero.Cible);
		Assert.NotNull(GameObject.Find("Son"));
		Assert.True(s.Tuto.animation["BulleApparait 5s"].time > 0);
		Animation b = d.Tuto.animation;
		hero.transform.position = new Vector3(17, 0, 0);
		Scene.Frames(1);
		Assert.NotNull(GameObject.Find("Bestiole"));
		Assert.True(b["BulleApparait 5s"].time > 0);
		Scene.Frames(60);
		// Spot returns the script, so d compares equal to null once its object is destroyed, 60
		// frames after the danger appeared.
		Assert.True(d == null);
		Assert.True(b["BulleDisparait"].time > 0);
	}

	[Fact]
	public void DoorAndCreatureFollowTheFairysForceThresholds()
	{
		var fee = Scene.Fairy();
		fee.SetForceDirection(true);
		GameObject door = Door(1.5f);
		// A force of 29.9 for four frames leaves the door whole, while 30 from x = -3 breaks it.
		// The four Hit calls then try each side of the creature's limit: 14.9 against 15 for a
		// plain fairy, and a resistant creature against a super fairy.
		fee.SetMoveDirection(new Vector3(29.9f, 0, 0));
		Scene.Frames(4);
		Assert.False(door == null);
		fee.transform.position = new Vector3(-3, 0, 0);
		fee.SetMoveDirection(new Vector3(30, 0, 0));
		Scene.Frames(6);
		Assert.True(door == null);

		BestioleScript bug;
		P2DynamicPlayerScript hero;
		// At 14.9 the fairy is hurt, the creature survives and the hero stops targeting the fairy.
		// At 15 the creature dies and the fairy is not hurt.
		Assert.True(Hit(false, false, 14.9f, out bug, out hero).GetHurt() && bug != null && hero.Cible == null);
		Assert.True(!Hit(false, false, 15, out bug, out hero).GetHurt() && bug == null);
		Assert.True(Hit(true, true, 20, out bug, out hero).GetHurt() && bug != null);
		Assert.True(!Hit(false, true, 5, out bug, out hero).GetHurt() && bug == null);
	}

	[Fact]
	public void ASuperFairyDestroyingAStuckCreatureReleasesTheHeroFirst()
	{
		var hero = Scene.Hero();
		var fee = Scene.Fairy(-6, 4);
		var bug = Bug(4);
		Scene.Frames(60);
		Assert.Equal(2.5f, hero.speed);
		fee.SuperFee = true;
		Put(fee, bug.transform.position.x, bug.transform.position.y);
		Assert.True(bug == null);
		Assert.True(hero.speed == 5 && hero.GetAttitude() == "static");
	}

	static P2DynamicFeeScript Hit(bool resistant, bool super, float force, out BestioleScript bug, out P2DynamicPlayerScript hero)
	{
		// Hit clears the whole scene first, so each call builds a fresh hero, fairy at x = 1 and
		// motionless creature at x = 3. The check on Cible makes sure the hero is following the
		// fairy before the push.
		Host.Clear();
		hero = Scene.Hero();
		var fee = Scene.Fairy(1);
		bug = Bug(3);
		bug.speed = 0;
		bug.Resistant = resistant;
		fee.SuperFee = super;
		Scene.Frames(1);
		Assert.Same(fee.gameObject, hero.Cible);
		fee.SetForceDirection(true);
		fee.SetMoveDirection(new Vector3(force, 0, 0));
		Scene.Frames(8);
		return fee;
	}

	[Fact]
	public void GroupsDestroyOnlyAtTheirLengthAndResetOnTheOtherColour()
	{
		var fee = Scene.Fairy(-4);
		fee.SuperFee = true;
		var k = Ctl();
		GameObject b1 = Mob(2, false, k), b2 = Mob(4, false, k), b3 = Mob(6, false, k), r = Mob(8, true, k);
		k.MobsBleu = new[] { b1, b2, b3 };
		k.MobsRouge = new[] { r };
		var k2 = Ctl();
		GameObject rn = Mob(10, true, k2, false), rp = Mob(12, true, k2);
		k2.MobsRouge = new[] { rn, rp };
		Scene.Activate(k.gameObject, k2.gameObject);
		// The red hit at 8 breaks the blue run, so only the hits at 6 and 2 count and all three
		// blue mobs stay. The next hit at 4 completes three in a row.
		foreach (float x in new[] { 2f, 4, 8, 6, 2 }) Put(fee, x);
		Assert.True(b1.active && b2.active && b3.active);
		Put(fee, 4);
		Assert.False(b1.active || b2.active || b3.active);
		Put(fee, 8);
		// The red mob alone is only switched off, not removed.
		Assert.False(r.GetComponent<AraigneeScript>().enabled);
		Put(fee, 10);
		// Hitting rn, the mob made with paire false, at x = 10 deactivates both members of its red
		// group.
		Assert.False(rn.active || rp.active);
	}

	[Fact]
	public void PointOfInterestFocusCountCooldownAndForcedInterest()
	{
		var hero = Scene.Hero();
		var fee = Scene.Fairy(1);
		Scene.Frames(1);
		// Forced interest has to pull the hero out of jumping: after one frame he targets the spot
		// and his attitude is back to "static".
		hero.SetAttitude("sauter");
		var f = Spot(2);
		f.ForcerInteret = true;
		Scene.Frames(1);
		Assert.Same(f.gameObject, hero.Cible);
		Assert.Equal("static", hero.GetAttitude());
		f.SendMessage("AnnulerFocus");
		// Two cancels in a row must leave the focus count at 0, not below it.
		f.SendMessage("AnnulerFocus");
		Assert.Equal(0, f.NbrFocus);
		Scene.Frames(100);
		Assert.True(hero.Cible == null);

		Put(fee, 6, 4);
		var s = Spot(-2);
		Scene.Frames(1);
		Assert.Same(s.gameObject, hero.Cible);
		// One frame away at -8 and back ends the focus. After 60 frames the target is still clear,
		// and by 100 frames the spot draws the hero again, so a cooldown lies between focuses.
		hero.transform.position = new Vector3(-8, 0, 0);
		Scene.Frames(1);
		hero.transform.position = Vector3.zero;
		Scene.Frames(60);
		Assert.True(hero.Cible == null);
		Scene.Frames(40);
		Assert.Same(s.gameObject, hero.Cible);
	}
}
