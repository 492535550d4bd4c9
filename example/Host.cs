// The start: does the engine's part (shared/HOST.md). It builds each scene out of the game's own
// classes with their Inspector values, then runs the commands read from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Main sends each input line to Execute; Engine calls BuildScene when a load command's scene comes
/// due at the end of a frame.
/// </summary>
public static class Host
{
	// Components that a scene object holds beside the one named, as its scene file would.
	static readonly Dictionary<Type, Type> companions = new Dictionary<Type, Type> {
		{ typeof(KpProgressBar), typeof(tk2dUIProgressBar) },
		{ typeof(MonsterSlot), typeof(KpSlot) },
		{ typeof(BattleTypeIcon), typeof(tk2dSprite) },
		{ typeof(KpMusicPlayer), typeof(AudioSource) },
		{ typeof(ProductBox), typeof(AudioSource) },
	};
	// The one object of each tagged kind (music player, level loader, information bar) that fields share.
	static readonly Dictionary<Type, Component> shared = new Dictionary<Type, Component>();

	/// <summary>
	/// BuildScene sets reward_box for MapScene and BattleScene, and pet and enemy for BattleScene
	/// only. Before such a scene is built they are null, so the quest, skill and motion commands
	/// throw, and Execute logs the error.
	/// </summary>
	public static QuestRewardBox reward_box;
	public static Monster pet;
	public static Monster enemy;

	static Host()
	{
		// This is set before Main's first load reaches Engine.Frame, which is the caller of the
		// builder.
		Engine.scene_builder = BuildScene;
	}

	public static void Main(string[] args)
	{
		// The scene is the first argument, or MapScene without one. The load itself happens in the
		// frame Execute runs afterwards.
		Execute("load " + (args.Length > 0 ? args[0] : "MapScene"));
		string line;
		// The loop stops at end of input or once Application.Quit has set Engine.quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Execute(line);
		}
	}

	public static void Execute(string line)
	{
		// Runs of spaces collapse, so a blank line returns without running a frame.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		// Only quest reads past the second word; a command with no argument gets the empty string.
		string arg = words.Length > 1 ? words[1] : "";
		try {
			if (words[0] == "load") {
				Application.LoadLevel(arg);
			} else if (words[0] == "click") {
				// Find matches a name or the end of a slash path, e.g. click ok_button or click
				// quest_reward_box/ok_button. Only objects with a tk2dUIItem count; the first
				// active match is clicked, otherwise the first match even if hidden.
				GameObject[] found = Engine.Find(arg).Where(g => g.GetComponent<tk2dUIItem>() != null).ToArray();
				if (found.Length == 0) {
					Debug.Log("no button: " + arg);
				} else {
					(found.FirstOrDefault(g => g.activeInHierarchy) ?? found[0]).GetComponent<tk2dUIItem>().Click();
				}
			} else if (words[0] == "wait") {
				// The invariant culture reads 0.5 the same under any locale. Returning skips the
				// frame below, since Run has already run at least one.
				Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
				return;
			} else if (words[0] == "enable") {
				// First throws when nothing matches, and the catch below logs it.
				Engine.Find(arg).First().SetActive(true);
			} else if (words[0] == "quest") {
				// Every word after quest is an id, e.g. quest 1 3 passes {1, 3}.
				reward_box.GiveQuestEggsIfQuestSuccess(words.Skip(1).Select(int.Parse).ToArray());
			} else if (words[0] == "skill") {
				Skill skill = Skill.GetSkill(int.Parse(arg));
				skill.Load(pet, enemy, OnSkillDone);
				skill.Play();
			} else if (words[0] == "motion") {
				PlayerMotionController motion = pet.GetComponent<PlayerMotionController>();
				if (arg == "win") motion.PlayWin();
				else if (arg == "lose") motion.PlayLose();
				else if (arg == "magic") motion.PlayMagicAttack();
				else if (arg == "body") motion.PlayBodyAttack();
				else if (arg == "damage") motion.PlayDamage();
			} else {
				Debug.Log("unknown command: " + line);
			}
			// This one frame lets queued destroys, a pending scene load and the Start of newly
			// woken behaviours happen before the next line is read.
			Engine.Frame();
		} catch (Exception e) {
			// Failures are logged and the loop goes on, including one thrown by a scene build in
			// that frame.
			Debug.Log(e);
		}
	}

	static void OnSkillDone(Skill skill)
	{
		Debug.Log(skill.skill_name + ": " + skill.power_rank + ", hp " + skill.current_apply_hp + ", mp " + skill.current_apply_mp);
		// The object is removed in the next frame, after its numbers are logged.
		UnityEngine.Object.Destroy(skill.gameObject);
	}

	static void BuildScene(string scene)
	{
		// Engine has already destroyed the previous scene's objects by the time it calls this, so
		// their entries would be stale.
		shared.Clear();
		// The tagged objects come first, so later components' fields of their types find them in
		// shared instead of getting new children.
		GameObject main_camera = Tagged("MainCamera", "MainCamera");
		main_camera.AddComponent<Camera>();
		// Start runs only at the end of a frame, so turning this off right after adding it still
		// takes effect.
		Add<SimpleShake>(main_camera).play_on_awake = false;
		Add<KpMusicPlayer>(Tagged("KpMusicPlayer", "MUSIC_PLAYER")).GetComponent<AudioSource>().clip = Resources.Load("Sounds/music") as AudioClip;
		Add<KpLevelLoader>(Tagged("KpLevelLoader", "LEVEL_LOADER"));
		Add<GlobalInformationBar>(Tagged("GlobalInformationBar", "GIB"));
		// Add fills bag with a child holding a Bag, whose own fields are filled the same way.
		Bag bag = Add<GlobalNavigationBar>(new GameObject("GlobalNavigationBar")).bag;
		bag.gameObject.SetActive(false); // the template the bag button copies
		// Hidden objects are skipped when Engine wakes the built scene.
		bag.slot.gameObject.SetActive(false);

		if (scene == "MapScene") {
			NoticeBox notice = Add<NoticeBox>(new GameObject("NoticeBox"));
			// Add made these as children of the NoticeBox object; moving them under notice_box
			// makes them show and hide with it.
			notice.notice_msg_box.transform.parent = notice.scroll.transform.parent = notice.notice_box.transform;
			Add<SettingBox>(new GameObject("SettingBox"));
			AddRewardBox();
			Add<DevScreenCapturer>(new GameObject("DevScreenCapturer"));
			Add<SimpleTranslate>(Label("SimpleTranslate", "MAP"));
			Add<SimpleReadIntFromDB>(Label("SimpleReadIntFromDB", "successive_visit_count_for_quest_5"));
		} else if (scene == "CollectionScene") {
			Add<CollectionSceneController>(new GameObject("CollectionSceneController")).monster_collection.slot.gameObject.SetActive(false);
		} else if (scene == "ShopScene") {
			// Each product is its own root object; ProductBox also gets an AudioSource as its
			// companion.
			Add<ProductBox>(new GameObject("ProductBox")).products = new Product[] {
				AddProduct("gold_product", "Stamina x10", p => { p.price_gold = 500; p.stamina = 10; }),
				AddProduct("gem_product", "Gold 3000", p => { p.price_gem = 10; p.gold = 3000; p.bonus_gold = 300; }),
				AddProduct("dollar_product", "Gem 50", p => { p.price_dollar = 0.99f; p.gem = 50; p.bonus_gem = 5; }),
			};
		} else if (scene == "BattleScene") {
			// The pet is the first filled pet box slot's monster; the enemy is always monster 2.
			pet = Monster.GetMonster(GameDB.PetId);
			pet.transform.position = new Vector3(-3, 0);
			Add<PlayerMotionController>(pet.gameObject);
			enemy = Monster.GetMonster(2);
			enemy.transform.position = new Vector3(3, 0);
			AddRewardBox();
		} else if (scene != "AgitScene") {
			Debug.Log("no scene: " + scene);
		}
	}

	static GameObject Tagged(string name, string tag)
	{
		return new GameObject(name) { tag = tag };
	}

	static GameObject Label(string name, string text)
	{
		GameObject label = new GameObject(name);
		Add<tk2dTextMesh>(label).text = text;
		return label;
	}

	/// <summary>
	/// Add has already made title a child text mesh, so it can be set before prices fills in the
	/// numbers.
	/// </summary>
	static Product AddProduct(string name, string title, Action<Product> prices)
	{
		Product product = Add<Product>(new GameObject(name));
		product.title.text = title;
		prices(product);
		return product;
	}

	// The egg, its text and the OK button sit on the reward panel, hidden until a quest is rewarded.
	static void AddRewardBox()
	{
		// Add makes each of these a direct child of the QuestRewardBox object, so three are moved
		// under quest_reward_box before that panel is hidden.
		reward_box = Add<QuestRewardBox>(new GameObject("QuestRewardBox"));
		reward_box.egg_container.transform.parent = reward_box.ok_button.transform.parent =
			reward_box.capture_hint_text.transform.parent = reward_box.quest_reward_box.transform;
		reward_box.quest_reward_box.SetActive(false);
	}

	static T Add<T>(GameObject go) where T : Component
	{
		return (T)Add(go, typeof(T));
	}

	// Adds the component and fills its empty Inspector fields: a child object for each object field,
	// the scene's shared object where there is one, a sound for each clip. Message boxes start hidden.
	static Component Add(GameObject go, Type type)
	{
		Component component = go.AddComponent(type);
		// Only components on tagged objects register, including a companion added to a tagged
		// object.
		if (go.tag != "Untagged") {
			shared[type] = component;
		}
		if (companions.ContainsKey(type)) {
			Add(go, companions[type]);
		}
		foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			// Value-type fields are never null and strings match no branch below, so only unset
			// object references get filled.
			if (field.IsDefined(typeof(HideInInspector)) || field.GetValue(component) != null) {
				continue;
			}
			if (field.FieldType == typeof(GameObject)) {
				// The child is named after the field, which is the name the click command finds.
				field.SetValue(component, Child(go, field.Name));
			} else if (field.FieldType == typeof(AudioClip)) {
				field.SetValue(component, Resources.Load("Sounds/" + field.Name));
			} else if (field.FieldType.IsSubclassOf(typeof(Component))) {
				// With no shared object of exactly this type, a child named after the field gets
				// the component, filled by this same method.
				field.SetValue(component, shared.ContainsKey(field.FieldType) ? shared[field.FieldType] : Add(Child(go, field.Name), field.FieldType));
			}
		}
		// This applies to subclasses too. During a build nothing is awake yet, so it only keeps
		// the box from being woken with the scene.
		if (component is KpMessageBox) {
			go.SetActive(false);
		}
		return component;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		// The constructor put the object among the roots; setting the parent moves it out of them.
		child.transform.parent = parent.transform;
		return child;
	}
}
