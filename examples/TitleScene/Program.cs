// The game's first scene, runnable: this does the engine's part for it and no more, through the
// host side of the engine's stand-in (stubs/UnityEngine, not the engine itself). It builds the
// scene's objects, then reads lines "N x y [click|return]": N frames of 1/30 s with the mouse at
// screen pixel (x, y), the click or the Return key released on the first of them.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Builds a prefab, which Host keeps out of the scene for Instantiate, or else a scene object,
	/// and puts it at (x, y, 0) in either case.
	/// </summary>
	static GameObject Obj(string name, float x, float y, bool prefab = false)
	{
		GameObject g = prefab ? Host.Prefab(name) : new GameObject(name);
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>
	/// Runs setUp on the new component before returning it. Every call here happens before the
	/// first Host.Frame, so the fields are already set when each script's Start runs.
	/// </summary>
	static T Add<T>(this GameObject g, Action<T> setUp = null) where T : Component, new()
	{
		T c = g.AddComponent<T>();
		if (setUp != null) setUp(c);
		return c;
	}

	static AnimationClip Clip(string name, float length, params AnimationEvent[] events)
	{
		var clip = new AnimationClip { name = name, length = length };
		foreach (AnimationEvent e in events) clip.AddEvent(e);
		return clip;
	}

	static AnimationEvent At(float time, string function, int parameter = 0)
	{
		return new AnimationEvent { time = time, functionName = function, intParameter = parameter };
	}

	/// <summary>
	/// Makes a cube trigger centred on the object. At scale 1, a size of 4 gives a half extent of 2
	/// on each axis.
	/// </summary>
	static BoxCollider Trigger(GameObject g, float size)
	{
		return g.Add<BoxCollider>(b => { b.isTrigger = true; b.size = new Vector3(size, size, size); });
	}

	static void Main()
	{
		// Makes float.Parse of the input and ToString("0.00") of the output use '.' whatever the
		// system locale is.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		GameObject eye = Obj("Main Camera", 0, 0);
		eye.tag = "MainCamera";
		eye.transform.position = new Vector3(0, 0, -10);
		// With the orthographic size at 5 and an 800x600 screen, the view spans 6.67 units on each
		// side of the camera. Pixel (400, 300) maps to the camera's x and y, and (800, 300) maps
		// to x = 6.67.
		Camera camera = eye.Add<Camera>(c => c.orthographic = true);
		AudioSource music = eye.Add<AudioSource>(a => a.volume = 0);
		Light light = eye.Add<Light>(l => l.intensity = 0);
		Animation intro = eye.Add<Animation>();
		// Setting clip registers the state under "IntroductionCamera". Once it plays, each event
		// is sent to every script on the camera object, IntroductionScript included.
		intro.clip = Clip("IntroductionCamera", 6, At(0.5f, "SetActive"), At(1, "SetMenuOff"), At(1.5f, "Instantiation"),
			At(2, "SetActiveGameObject", 0), At(4, "ActiverAide"), At(6, "SetActiveGame"));

		GameObject titre = Obj("EcranTitre", 0, 0);
		GUITexture title = titre.Add<GUITexture>(t => t.texture = new Texture2D());
		AudioSource song = titre.Add<AudioSource>();
		song.Play();
		titre.Add<EcranTitreScript>(s => { s.MyCamera = eye; s.Credits = new Texture2D(); s.StartPosition = new Vector4(300, 200, 200, 100); });

		GameObject decor = Obj("Foret", 0, 0);
		// "Reveil" is the state name that IntroductionAnimations gives further down.
		decor.Add<Animation>().AddClip(Clip("Reveil", 2), "Reveil");
		GameObject aide = Obj("Aide", -2, 2);
		aide.Add<MeshRenderer>(r => r.enabled = false);
		Tuto1Script hint = aide.Add<Tuto1Script>(t => { t.Activer = true; t.enabled = false; });

		GameObject fee = Obj("Fee", 0, 0, true);
		fee.tag = "Fee";
		// A fairy of half extent 0.25 meets the hero's sphere, of half extent 2, once their
		// centres are closer than 2.25 on every axis.
		Trigger(fee, 0.5f);
		fee.Add<MeshRenderer>();
		fee.Add<P2DynamicFeeScript>();
		GameObject heros = Obj("Heros", 0, 0, true);
		heros.tag = "Player";
		heros.Add<CharacterController>();
		heros.Add<MeshRenderer>();
		// All three exclamation fields share one prefab.
		heros.Add<P2DynamicPlayerScript>(p => p.Exclamation = p.ExclamationPeur = p.ExclamationRisque = Host.Prefab("Exclamation"));
		GameObject tete = Obj("Tete", 0, 1, true);
		tete.Add<P2TeteScript>();
		// As children of the hero, the head and the sphere are removed along with it.
		tete.transform.parent = heros.transform;
		GameObject sphere = Obj("Sphere", 0, 0, true);
		Trigger(sphere, 4);
		sphere.Add<P2PlayerSphereScript>();
		sphere.transform.parent = heros.transform;

		// Against the hero's controller box, with half extents 0.5, 1 and 0.5, this trigger
		// overlaps while the hero is within 1.5 units of x = 15 and within 2 of y = 0.
		GameObject zone = Obj("ChangeMap", 15, 0);
		Trigger(zone, 2);
		GameObject noir = Obj("FonduNoir", 0, 0);
		// The black fader starts fully transparent.
		noir.Add<MeshRenderer>().material.color = new Color(0, 0, 0, 0);
		GameObject loading = Obj("Loading", 0, 0);
		loading.Add<GUITexture>(t => t.enabled = false);
		zone.Add<ChangeMapScript>(c => { c.FonduNoir = noir; c.Zik = music; c.Loading = loading; c.NewMap = "Maison"; c.ForceDirection = new Vector3(5, 0, 0); });

		GameObject tronc = Obj("TroncFee", 0, 0);
		tronc.Add<Animation>().AddClip(Clip("HerosTombe", 1, At(0.9f, "ShowPlayer")), "HerosTombe");
		tronc.Add<TroncFeeScript>(t =>
		{
			t.minY = 300;
			t.MinValueToPlay = 5;
			t.ParticuleFee = Host.Prefab("ParticulesFee");
			t.Fee = fee;
			t.HerosPlayer = heros;
			t.PositionParticules = Obj("PositionParticules", 2, 3);
			t.PositionFee = Obj("PositionFee", 2, 3);
			t.HerosPosition = Obj("HerosPosition", -2, 3);
			t.MyCamera = tronc;
			t.MyOrthoCamera = camera;
			t.ZoneMap = zone;
			t.Aide = hint;
		});
		eye.Add<IntroductionScript>(s =>
		{
			s.MyLight = light;
			s.SpeedLight = 1;
			s.MaxLight = 2;
			s.MusiqueSpeed = 0.5f;
			s.credits = Obj("Credits", 0, 0).Add<GUITexture>(t => t.texture = new Texture2D());
			s.clic = Obj("Clic", 0, 0).Add<GUITexture>(t => t.texture = new Texture2D());
			s.EcranTitre = titre;
			s.Objects = new[] { decor };
			s.IntroAnimations = new[] { "Reveil" };
			s.TroncFee = tronc;
			s.SonReveil = Host.Prefab("SonReveil");
			s.Aide = hint;
		});
		// Host calls this at the end of the frame in which a level was asked for, after every
		// object of this scene has been removed.
		Host.LevelLoader = (name, index) => Console.WriteLine("level " + name + " loaded: the first scene is over");

		// Counts frames across all input lines.
		int frames = 0;
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Lines with fewer than three words are skipped. A word that is not a number makes
			// float.Parse or int.Parse throw.
			if (w.Length < 3) continue;
			Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
			// A release lasts only for the next frame run. With N = 0, no frame runs, so the click
			// carries over to the first frame of the next line.
			if (w.Length > 3 && w[3] == "click") Input.ReleaseMouseButton(0);
			if (w.Length > 3 && w[3] == "return") Input.ReleaseKey("return");
			// For example, "30 400 300" advances one second with the mouse at the centre of the
			// screen. A quit request stops the loop early.
			for (int i = int.Parse(w[0]); i > 0 && !Host.QuitRequested; i--, frames++) Host.Frame(1f / 30);
			string state = frames + " frames: title " + title.color.a.ToString("0.00") + ", title music " + song.volume.ToString("0.00")
				+ ", music " + music.volume.ToString("0.00") + ", light " + light.intensity.ToString("0.00");
			GameObject f = GameObject.FindWithTag("Fee"), h = GameObject.FindWithTag("Player");
			if (f) state += ", fairy " + f.transform.position;
			if (h)
			{
				P2DynamicPlayerScript p = h.GetComponent<P2DynamicPlayerScript>();
				// Adds the hero's state and, when it has one, the name of its target after an
				// arrow.
				state += ", hero " + h.transform.position + " " + p.Etat + (p.Cible ? " -> " + p.Cible.name : "");
			}
			Console.WriteLine(state);
		}
	}
}
