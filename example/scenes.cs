// The eight scenes, made in code in place of the engine's scene files: only the objects that the
// scripts look up, touch or stand on, named as the scripts expect, with clips and textures named
// after the fields that they fill. Boxes have their bottom at the object's pivot.
using System;
using System.Reflection;
using UnityEngine;

public static class scenes {

public static void register(){
	Engine.AddScene(0, "menu", menuScene);
	for (int i = 1; i <= 6; i++){
		int n = i;
		Engine.AddScene(n, n == 6 ? "boss" : "level" + n, () => levelScene(n));
	}
	Engine.AddScene(7, "map", mapScene);
}

// Fills every clip and texture field of a script with a placeholder named after the field.
static T fill<T>(T script) where T : Component {
	foreach (FieldInfo f in typeof(T).GetFields()){
		if (f.FieldType == typeof(AudioClip)){
			f.SetValue(script, new AudioClip{name = f.Name});
		}else if (typeof(Texture).IsAssignableFrom(f.FieldType)){
			f.SetValue(script, new Texture2D{name = f.Name});
		}
	}
	return script;
}

static void shape(Collider c, Vector3 size, bool isTrigger){
	c.size = size;
	c.center = new Vector3(0, size.y / 2, 0);
	c.isTrigger = isTrigger;
}

static GameObject box(string name, float y, float z, Vector3 size, bool isTrigger){
	GameObject go = new GameObject(name);
	go.transform.position = new Vector3(0, y, z);
	shape(go.AddComponent<Collider>(), size, isTrigger);
	return go;
}

static GameObject effect(string name){
	GameObject go = new GameObject(name);
	go.AddComponent<Renderer>();
	return Engine.Prefab(go);
}

static void addMusic(){
	GameObject go = new GameObject("music");
	go.AddComponent<music>();
	go.AddComponent<AudioSource>();
}

static void menuScene(){
	GameObject camera = new GameObject("Main Camera");
	fill(camera.AddComponent<menu>());
	camera.AddComponent<AudioSource>();
	addMusic();
}

static void mapScene(){
	GameObject camera = new GameObject("Main Camera");
	camera.transform.position = new Vector3(0, 60, -60);
	map script = fill(camera.AddComponent<map>());
	camera.AddComponent<AudioSource>();
	for (int i = 1; i <= 6; i++){
		GameObject point = new GameObject(i.ToString());
		point.AddComponent<marker>();
		point.transform.position = new Vector3(i * 40, 10, i * 20);
		point.transform.rotation = Quaternion.AngleAxis(i * 30, Vector3.up);
		typeof(map).GetField("marker" + i).SetValue(script, point);
	}
}

// Levels 1 to 5 and the boss (6): the hero starts at z = -70 and runs along +z past the coins, a
// barrel, a gap over the water or lava, the enemies and a flame to the end, or to the dragon.
static void levelScene(int n){
	GameObject hero = new GameObject("viking_base");
	hero.transform.position = new Vector3(0, 0, -70);
	rigidbodyController controller = fill(hero.AddComponent<rigidbodyController>());
	fill(hero.AddComponent<playerGUI>());
	shape(hero.GetComponent<CapsuleCollider>(), new Vector3(1, 2, 1), false);
	hero.AddComponent<AudioSource>();
	Animator animator = hero.AddComponent<Animator>();
	animator.events.Add(Tuple.Create("Attacking", 0.1f, "swoosh"));
	animator.events.Add(Tuple.Create("Attacking", 0.2f, "checkAttack"));
	animator.events.Add(Tuple.Create("Attacking", 0.4f, "endAttack"));
	animator.events.Add(Tuple.Create("Hit", 0.5f, "endHit"));
	animator.events.Add(Tuple.Create("Speed", 0.3f, "footStep"));
	animator.events.Add(Tuple.Create("Speed", 0.6f, "footStep"));
	new GameObject("Bip01").transform.parent = hero.transform;
	GameObject body = new GameObject("viking");
	body.AddComponent<Renderer>();
	body.transform.parent = hero.transform;
	controller.splash = Engine.Prefab(new GameObject("splash"));
	GameObject fire = box("fire", 0, 0, new Vector3(0.6f, 0.6f, 0.6f), false);
	fireball fireScript = fill(fire.AddComponent<fireball>());
	fireScript.explosion = effect("explosion");
	fireScript.flame = effect("flame");
	fire.AddComponent<Rigidbody>();
	fire.AddComponent<Renderer>();
	fire.AddComponent<AudioSource>();
	controller.fire = Engine.Prefab(fire);

	box("ground", -2, -32.5f, new Vector3(4, 2, 85), false);
	box("ground", -2, 39, new Vector3(4, 2, 50), false);
	box(n == 6 ? "lava" : "water", -6, -5.5f, new Vector3(8, 2, 140), true);
	box("surface", -0.5f, -50, new Vector3(4, 1, 6), true).AddComponent<stepSounds>().changeSoundTo = n == 6 ? "lava" : "stone";
	box("surface", -0.5f, 26, new Vector3(4, 1, 6), true).AddComponent<stepSounds>().changeSoundTo = "grass";
	for (int i = 0; i < (n < 6 ? 5 * n : 0); i++){
		box("coin", 0, -56 + 2 * i, new Vector3(0.6f, 0.6f, 0.6f), true);
	}
	box("barrel", 0, 5, new Vector3(1, 1.5f, 1), false).AddComponent<barrelScript>();
	string[] enemies = {"badViking1", "troll", "drake"};
	for (int i = 0; i < 3; i++){
		GameObject enemy = box(enemies[i], 0, 20 + 10 * i, new Vector3(1, 2, 1), false);
		fill(enemy.AddComponent<badViking>());
		enemy.AddComponent<Rigidbody>();
		enemy.AddComponent<AudioSource>();
	}
	box("flame", 0, 48, new Vector3(2, 1.5f, 1), true).AddComponent<flame>().flameObject = effect("flameObject");
	GameObject light = new GameObject("Spotlight");
	light.transform.position = new Vector3(5, 5, -70);
	light.AddComponent<Light>();
	light.AddComponent<spotlightFollow>();
	addMusic();
	if (n < 6){
		box("end", 0, 58, new Vector3(4, 4, 2), true);
	}else{
		GameObject boss = box("dragon", 0, 54, new Vector3(3, 4, 3), false);
		boss.AddComponent<dragon>();
		box("head_001", 3, 52, new Vector3(1, 1, 1), false).transform.parent = boss.transform;
		new GameObject("Directional light").AddComponent<Light>();
	}
	if (n == 1){
		GameObject guide = new GameObject("tutorial");
		fill(guide.AddComponent<tutorial>());
		guide.AddComponent<AudioSource>();
	}
}
}
