using System;
using UnityEngine;

// The stand-in's scene is one for the whole process: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds scenes through the stand-in's host side as the engine loads them: objects are made
/// inactive, set up, then activated (Awake, OnEnable), the hero and the fairy first.
/// </summary>
static class Scene
{
	public const float Dt = 1f / 30;

	/// <summary>An inactive scene object: set it up, then Activate it.</summary>
	public static GameObject Obj(string name, float x = 0, float y = 0, string tag = "Untagged")
	{
		var g = new GameObject(name);
		g.active = false;
		g.tag = tag;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	public static T Add<T>(this GameObject g, Action<T> setUp = null) where T : Component, new()
	{
		T c = g.AddComponent<T>();
		if (setUp != null) setUp(c);
		return c;
	}

	public static BoxCollider Trigger(this GameObject g, float size = 1)
	{
		return g.Add<BoxCollider>(b => { b.isTrigger = true; b.size = new Vector3(size, size, size); });
	}

	public static void Activate(params GameObject[] objects)
	{
		foreach (GameObject g in objects) g.active = true;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Host.Frame(Dt);
	}

	/// <summary>The mouse over the world point (x, y) of the ortho camera at the origin.</summary>
	public static void Mouse(float x, float y)
	{
		Input.mousePosition = new Vector3(400 + x * 60, 300 + y * 60, 0);
	}

	/// <summary>The main camera: orthographic, size 5, at the origin looking along z.</summary>
	public static Camera MainCamera()
	{
		GameObject g = Obj("Camera", 0, 0, "MainCamera");
		g.transform.position = new Vector3(0, 0, -10);
		Camera c = g.Add<Camera>(k => k.orthographic = true);
		Activate(g);
		return c;
	}

	/// <summary>The P2 hero: tag Player, CharacterController, renderer, head "Tete", trigger sphere.</summary>
	public static P2DynamicPlayerScript Hero(float x = 0, float y = 0)
	{
		GameObject hero = Obj("Heros", x, y, "Player");
		hero.Add<CharacterController>();
		hero.Add<MeshRenderer>();
		P2DynamicPlayerScript p = hero.Add<P2DynamicPlayerScript>();
		p.Exclamation = p.ExclamationPeur = p.ExclamationRisque = Host.Prefab("Exclamation");
		GameObject tete = Obj("Tete", x, y + 1);
		tete.Add<P2TeteScript>();
		tete.transform.parent = hero.transform;
		GameObject sphere = Obj("Sphere", x, y);
		sphere.Trigger(4);
		sphere.Add<P2PlayerSphereScript>();
		sphere.transform.parent = hero.transform;
		Activate(tete, hero, sphere);
		return p;
	}

	/// <summary>The P2 fairy: tag Fee, trigger, renderer, following the mouse through the camera.</summary>
	public static P2DynamicFeeScript Fairy(float x = 0, float y = 0)
	{
		Camera eye = Camera.main ?? MainCamera();
		GameObject fee = Obj("Fee", x, y, "Fee");
		fee.Trigger(0.5f);
		fee.Add<MeshRenderer>();
		P2DynamicFeeScript f = fee.Add<P2DynamicFeeScript>(s => s.OrthoCamera = eye);
		Mouse(x, y);
		Activate(fee);
		return f;
	}
}
