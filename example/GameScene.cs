/*
 * Assembles the whole game world in code. Build runs Core first because the room builders read
 * what it leaves in the static fields: the item prefabs, the trapped door, the wallmaster and
 * projectile prefabs, and the player. Each room is a root object at its origin. Everything under a
 * room is placed in room-local tile coordinates through Make: walls and doorways come from Walls
 * and Side, loose pickups from Item, and fights from Enemies plus Enemy. Tags given here, such as
 * wall, water and Player, are what shown code like Knockback and Door tests to tell objects apart.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's one scene in code, as the engine would load it. Rooms are 16 by 11 tiles; each
/// builder places its room at a fixed origin. Art and sound are named placeholders.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Set by Core. OldManRoom reads it to give the typewriter the player's ArrowKeyMovement, so it
    /// must be set before the rooms are built.
    /// </summary>
    public static GameObject player;
    /// <summary>
    /// Shared prefabs, all null until Core has run; the room builders hand them on to drop,
    /// key-spawn, trap and boss components.
    /// </summary>
    private static GameObject heart, rupee, bomb, key, trappedDoor, wallmaster, projectile;

    /// <summary>
    /// The order is required: every room after Core hands on these statics, and OldManRoom calls
    /// player.GetComponent, which would throw if Core had not run first.
    /// </summary>
    public static void Build()
    {
        Core();
        Entrance();
        WallmasterRoom();
        TrapRoom();
        GoriyaRoom();
        BossRoom();
        BlockRoom();
        OldManRoom();
    }

    /// <summary>
    /// SetParent with false keeps the given numbers as local coordinates, so a child made at (7.5,
    /// 5) under a room at (32, 11) ends at world (39.5, 16). With a null parent the local position
    /// is the world position, and depth is always 0.
    /// </summary>
    public static GameObject Make(string name, Transform parent, float x, float y, string tag = "Untagged")
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// The box is one unit deep whatever the width and height; returning the same object lets calls
    /// chain, as in Box(Make(...), ...).AddComponent&lt;...&gt;().
    /// </summary>
    public static GameObject Box(GameObject g, float width, float height, bool trigger)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 1);
        box.isTrigger = trigger;
        return g;
    }

    /// <summary>
    /// A size of 0 leaves no collider at all (bomb, dust, gun, orb) or lets the caller add its own,
    /// as the trapped door does. body adds a Rigidbody, given here only to prefabs that fly.
    /// </summary>
    private static GameObject Prefab(string name, string tag, float size, bool body)
    {
        GameObject g = Make(name, null, 0, 0, tag).AsPrefab();
        if (size > 0)
        {
            Box(g, size, size, true);
        }
        if (body)
        {
            g.AddComponent<Rigidbody>();
        }
        return g;
    }

    // Parameters named attack_* are triggers, *_input, *_velocity and *_stun floats, the rest bools.
    private static Animator Anim(GameObject g, params string[] parameters)
    {
        Animator animator = g.AddComponent<Animator>();
        foreach (string p in parameters)
        {
            // Checked in this order: attack_up becomes a trigger; horizontal_input,
            // horizontal_velocity and vertical_idle_stun become floats; stunned, is_moving and
            // hasHelmet fall through to bool, since stunned does not end in _stun.
            animator.AddParameter(p, p.StartsWith("attack_") ? AnimatorControllerParameterType.Trigger
                : p.EndsWith("_input") || p.EndsWith("_velocity") || p.EndsWith("_stun") ? AnimatorControllerParameterType.Float
                : AnimatorControllerParameterType.Bool);
        }
        return animator;
    }

    /// <summary>
    /// An alpha of 0 hides the image, and Program.Status prints "-" for an image that is
    /// transparent or has no sprite.
    /// </summary>
    private static Image UiImage(string name, Transform parent, Sprite sprite, float alpha)
    {
        Image image = new GameObject(name, typeof(RectTransform)).AddComponent<Image>();
        image.transform.SetParent(parent, false);
        image.sprite = sprite;
        image.color = new Color(1, 1, 1, alpha);
        return image;
    }

    private static Text UiText(string name, Transform parent)
    {
        Text text = new GameObject(name, typeof(RectTransform)).AddComponent<Text>();
        text.transform.SetParent(parent, false);
        return text;
    }

    /// <summary>
    /// The controller, sound, camera, player, HUD and every prefab.
    /// </summary>
    public static void Core()
    {
        Make("GameController", null, 0, 0).AddComponent<GameController>().gameObject.AddComponent<Cheat>();
        AudioManager audio = Make("AudioManager", null, 0, 0).AddComponent<AudioManager>();
        // Every public AudioClip field on AudioManager gets a clip named after the field minus
        // "_sound_clip", so bomb_blow_sound_clip holds a clip named bomb_blow. A new clip field is
        // filled here with no change to this code, while the static instance field is skipped
        // because its type is AudioManager.
        foreach (FieldInfo field in typeof(AudioManager).GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(audio, new AudioClip(field.Name.Replace("_sound_clip", "")));
            }
        }
        GameObject mainCamera = Make("Main Camera", null, 0, 0, "MainCamera");
        // x is 32 + 7.5, the middle column of the Entrance room; Door moves the camera by 16 or 11
        // for each room crossed.
        mainCamera.transform.position = new Vector3(39.5f, 7.13f, -13.81f);
        mainCamera.AddComponent<Camera>();

        // Small trigger pickups with no body; these are the objects handed to the drop components
        // and to roomEnemies as the key to spawn.
        heart = Prefab("Heart", "heart", 0.5f, false);
        rupee = Prefab("Rupee", "rupee", 0.5f, false);
        bomb = Prefab("Bomb Item", "bomb", 0.5f, false);
        key = Prefab("Key", "key", 0.5f, false);
        // Size 0 gives it no trigger box; it then gets a solid 2 by 2 box, the width of the gap
        // Side leaves for a top or bottom doorway. Its wall tag also stops Knockback.
        trappedDoor = Box(Prefab("Trapped Door", "wall", 0, false), 2, 2, false);
        projectile = Prefab("Projectile", "enemy", 0.4f, true);
        projectile.AddComponent<dealsDamage>();
        projectile.AddComponent<projectileCollisions>();
        wallmaster = Prefab("Wallmaster", "Untagged", 0.9f, false);
        Anim(wallmaster, "grab", "stunned");
        wallmaster.AddComponent<HasHealth>();
        wallmaster.AddComponent<wallmasterMovement>();
        wallmaster.AddComponent<enemyDamage>();

        // Local and world coincide here, so this is (7.49, 3.8) inside the Entrance room, which
        // Program.Status reports as room (2, 0).
        player = Make("Player", null, 39.49f, 3.8f, "Player");
        player.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        // Unlike the trigger boxes of items, enemies and doorways, the player's box is solid.
        Box(player, 0.8f, 0.8f, false);
        player.AddComponent<SpriteRenderer>();
        Anim(player, "horizontal_input", "vertical_input", "is_moving", "stunned", "vertical_idle_stun", "horizontal_idle_stun",
            "attack_up", "attack_down", "attack_left", "attack_right");
        player.AddComponent<Movement>();
        player.AddComponent<ArrowKeyMovement>();
        player.AddComponent<InputToAnimator>();
        HasHealth health = player.AddComponent<HasHealth>();
        player.AddComponent<playerDamage>();
        Inventory inventory = player.AddComponent<Inventory>();
        WeaponManager weapons = player.AddComponent<WeaponManager>();
        player.AddComponent<PickUpItemsOnContact>();

        weapons.swordPrefab = Prefab("Sword", "weapon", 0.5f, false);
        weapons.specialSwordPrefab = Prefab("Flying Sword", "weapon", 0.5f, true);
        weapons.specialSwordPrefab.AddComponent<HitDetector>();
        weapons.blastPrefab = Prefab("Sword Blast", "weapon", 0.5f, true);
        weapons.arrowPrefab = Prefab("Arrow", "weapon", 0.4f, true);
        weapons.arrowPrefab.AddComponent<HitDetector>();
        weapons.boomerangPrefab = Prefab("Boomerang", "boomerang", 0.5f, true);
        weapons.boomerangPrefab.AddComponent<HitDetector>();
        weapons.bombPrefab = Prefab("Bomb", "Untagged", 0, false);
        weapons.dustPrefab = Prefab("Dust", "Untagged", 0, false);
        weapons.gunPrefab = Prefab("Gun", "Untagged", 0, false);
        weapons.orbPrefab = Prefab("Orb", "Untagged", 0, false);
        // The beam is a 1 by 1 trigger with an x scale of 0, so it starts with no length.
        // followLaser keeps it half of localScale.x ahead of where it spawned, so raising the x
        // scale stretches it forward from that point.
        weapons.laserPrefab = Prefab("Laser Beam", "laser", 1, false);
        weapons.laserPrefab.transform.localScale = new Vector3(0, 0.5f, 1);
        weapons.laserPrefab.AddComponent<followLaser>();
        weapons.swordImage = new Sprite("sword");
        weapons.bowImage = new Sprite("bow");
        weapons.boomerangImage = new Sprite("boomerang");
        weapons.laserImage = new Sprite("laser");
        weapons.bombImage = new Sprite("bomb");

        Transform hud = new GameObject("HUD", typeof(RectTransform)).transform;
        hud.gameObject.AddComponent<LerpToDesiredUIPosition>();
        UiText("Rupees", hud).gameObject.AddComponent<RupeeDisplayer>().inventory = inventory;
        UiText("Bombs", hud).gameObject.AddComponent<bombDisplayer>().inventory = inventory;
        UiText("Keys", hud).gameObject.AddComponent<keyDisplayer>().inventory = inventory;
        UiText("Health", hud).gameObject.AddComponent<HealthDisplayer>().health = health;
        HeartDisplayer hearts = Make("Hearts", hud, 0, 0).AddComponent<HeartDisplayer>();
        hearts.player_health = health;
        hearts.full_heart_sprite = new Sprite("full");
        hearts.half_heart_sprite = new Sprite("half");
        hearts.empty_heart_sprite = new Sprite("empty");
        // All three hearts start visible and full; HeartDisplayer gets the three sprites to switch
        // between.
        hearts.heart1 = UiImage("Heart 1", hearts.transform, hearts.full_heart_sprite, 1);
        hearts.heart2 = UiImage("Heart 2", hearts.transform, hearts.full_heart_sprite, 1);
        hearts.heart3 = UiImage("Heart 3", hearts.transform, hearts.full_heart_sprite, 1);
        // Both weapon slots start with no sprite and an alpha of 0, so Status shows "-" for each
        // until something sets them.
        weapons.mainWeaponSlot = UiImage("Main Weapon", hud, null, 0);
        weapons.subWeaponSlot = UiImage("Sub Weapon", hud, null, 0);
    }

    // A wall is two tiles thick; a doorway is a gap in its middle holding a Door trigger, which
    // enemies treat as wall.
    private static void Walls(Transform room, bool up, bool down, bool left, bool right)
    {
        // Horizontal walls are centred at y 0.5 and 9.5, and vertical walls at x 0.5 and 14.5. At
        // 2 units thick they span -0.5 to 1.5 and 8.5 to 10.5 in y, and -0.5 to 1.5 and 13.5 to
        // 15.5 in x, leaving a floor from 1.5 to 13.5 by 1.5 to 8.5.
        Side(room, down, 0.5f, true);
        Side(room, up, 9.5f, true);
        Side(room, left, 0.5f, false);
        Side(room, right, 14.5f, false);
    }

    /// <summary>
    /// With a door, a horizontal side is two 7-wide pieces centred at 3 and 12, spanning -0.5 to
    /// 6.5 and 8.5 to 15.5, around a 2-wide doorway from 6.5 to 8.5. Horizontal sides run the full
    /// 16 and so cover the corners, which is why vertical sides are only 7 tall.
    /// </summary>
    private static void Side(Transform room, bool door, float at, bool horizontal)
    {
        if (horizontal)
        {
            Box(Make("Wall", room, door ? 3 : 7.5f, at, "wall"), door ? 7 : 16, 2, false);
            if (door)
            {
                Box(Make("Wall", room, 12, at, "wall"), 7, 2, false);
                Box(Make("Doorway", room, 7.5f, at, "wall"), 2, 2, true).AddComponent<Door>();
            }
        }
        else
        {
            // A vertical side fills y 1.5 to 8.5. With a door it becomes pieces from 1.5 to 4.5
            // and 5.5 to 8.5 around a doorway only 1 tall, from 4.5 to 5.5.
            Box(Make("Wall", room, at, door ? 3 : 5, "wall"), 2, door ? 3 : 7, false);
            if (door)
            {
                Box(Make("Wall", room, at, 7, "wall"), 2, 3, false);
                Box(Make("Doorway", room, at, 5, "wall"), 2, 1, true).AddComponent<Door>();
            }
        }
    }

    private static GameObject Item(string name, string tag, Transform room, float x, float y)
    {
        return Box(Make(name, room, x, y, tag), 0.5f, 0.5f, true);
    }

    /// <summary>
    /// Make puts the object at its parent's origin, which for the trap is (7.5, 5) inside the room,
    /// so its world position is then reset to the room origin.
    /// </summary>
    private static roomEnemies Enemies(Transform parent, Vector3 roomOrigin, int count)
    {
        GameObject g = Make("Enemies", parent, 0, 0);
        g.transform.position = roomOrigin;
        // A box 16 by 11 centred at (7.5, 5) spans -0.5 to 15.5 by -0.5 to 10.5, the whole room
        // with its walls. Enemy children are placed relative to this object, so their coordinates
        // are room coordinates.
        Box(g, 16, 11, true).GetComponent<BoxCollider>().center = new Vector3(7.5f, 5, 0);
        roomEnemies enemies = g.AddComponent<roomEnemies>();
        // Each caller's count equals the number of Enemy calls it makes under this object; blade
        // traps are not counted.
        enemies.numEnemiesInRoom = count;
        enemies.keyToSpawn = key;
        enemies.key_spawn_sound_clip = new AudioClip("key_appears");
        return enemies;
    }

    private static GameObject Enemy(string name, Transform room, float x, float y, float health, params string[] parameters)
    {
        GameObject e = Box(Make(name, room, x, y, "enemy"), 0.9f, 0.9f, true);
        e.AddComponent<Rigidbody>();
        Anim(e, parameters);
        e.AddComponent<Movement>();
        e.AddComponent<enemyMovementUtilities>();
        // Sets the starting health, for example 1 for gel and keese and 4 for the strong stalfos.
        e.AddComponent<HasHealth>().health = health;
        e.AddComponent<dealsDamage>();
        e.AddComponent<GetsStunnedByBoomerang>();
        return e;
    }

    /// <summary>
    /// PickupDropB gets heart, rupee and bomb; PickupDropC below gets only heart and rupee.
    /// </summary>
    private static void DropsB(GameObject e)
    {
        PickupDropB drop = e.AddComponent<PickupDropB>();
        drop.heart = heart;
        drop.rupee = rupee;
        drop.bomb = bomb;
    }

    private static void DropsC(GameObject e)
    {
        PickupDropC drop = e.AddComponent<PickupDropC>();
        drop.heart = heart;
        drop.rupee = rupee;
    }

    /// <summary>
    /// Origin (32, 0): the start, with rupees, a bomb, a heart and the three weapon items.
    /// </summary>
    public static void Entrance()
    {
        Transform room = Make("Entrance", null, 32, 0).transform;
        // Doors up, left and right lead to the trap room at (32, 11), the wallmaster room at (16,
        // 0) and the block room at (48, 0).
        Walls(room, true, false, true, true);
        Item("Rupee", "rupee", room, 3, 4);
        Item("Rupee", "rupee", room, 4, 4);
        Item("Rupee", "rupee", room, 5, 4);
        Item("Bomb Item", "bomb", room, 10, 4);
        Item("Heart", "heart", room, 11, 4);
        Item("Bow", "bow_item", room, 4, 7);
        Item("Boomerang", "boomerang_item", room, 11, 7);
        Item("Laser", "laser_item", room, 12, 7);
    }

    /// <summary>
    /// Origin (16, 0): standing in the top or bottom floor row calls out a wallmaster.
    /// </summary>
    public static void WallmasterRoom()
    {
        Transform room = Make("Wallmaster Room", null, 16, 0).transform;
        Walls(room, false, false, false, true);
        // Each row is 12 wide and 1 tall, centred at x 7.5, so it covers the floor width from 1.5
        // to 13.5. Rows at y 8 and 2 are the top and bottom floor rows.
        Box(Make("Wallmaster Row", room, 7.5f, 8), 12, 1, true).AddComponent<spawnWallmaster>().wallmaster_prefab = wallmaster;
        Box(Make("Wallmaster Row", room, 7.5f, 2), 12, 1, true).AddComponent<spawnWallmaster>().wallmaster_prefab = wallmaster;
    }

    /// <summary>
    /// Origin (32, 11): stalfos, gel and keese behind a trap door; clearing them spawns a key.
    /// </summary>
    public static void TrapRoom()
    {
        Transform room = Make("Trap Room", null, 32, 11).transform;
        Walls(room, true, true, false, false);
        // A solid 1 by 1 tile tagged water, which Knockback will not push anything into.
        Box(Make("Water", room, 10, 6, "water"), 1, 1, false);
        // Sits on the centre of the bottom doorway that Walls made, with no collider or component.
        Make("Door To Be Locked", room, 7.5f, 0.5f);
        // A box 12 by 7 centred at (7.5, 5) spans 1.5 to 13.5 by 1.5 to 8.5, so it covers the
        // floor and none of the doorways.
        GameObject trap = Box(Make("Trap", room, 7.5f, 5), 12, 7, true);
        trap.AddComponent<trapPlayerInRoom>().trappedDoor = trappedDoor;
        roomEnemies enemies = Enemies(trap.transform, room.position, 3);
        enemies.roomSpawnsAKey = true;
        enemies.keyXPos = 7.5f;
        enemies.keyYPos = 5;
        GameObject stalfos = Enemy("Stalfos", enemies.transform, 4, 6, 2, "stunned");
        stalfos.AddComponent<stalfosMovement>();
        stalfos.AddComponent<enemyDamage>();
        DropsB(stalfos);
        GameObject gel = Enemy("Gel", enemies.transform, 11, 3, 1, "stunned");
        gel.AddComponent<gelMovement>();
        gel.AddComponent<enemyDamage>();
        DropsC(gel);
        GameObject keese = Enemy("Keese", enemies.transform, 10, 8, 1, "is_still", "stunned");
        keese.AddComponent<keeseMovement>();
        keese.AddComponent<enemyDamage>();
        DropsC(keese);
    }

    /// <summary>
    /// Origin (32, 22): a goriya holding a key, a strong stalfos and two blade traps.
    /// </summary>
    public static void GoriyaRoom()
    {
        Transform room = Make("Goriya Room", null, 32, 22).transform;
        Walls(room, true, true, false, false);
        roomEnemies enemies = Enemies(room, room.position, 2);
        GameObject goriya = Enemy("Goriya", enemies.transform, 4, 6, 3, "horizontal_velocity", "vertical_velocity", "stunned");
        goriya.AddComponent<goriyaMovement>();
        goriya.AddComponent<enemyDamage>();
        goriya.AddComponent<holdsAKey>();
        DropsB(goriya);
        GameObject strong = Enemy("Strong Stalfos", enemies.transform, 11, 6, 4, "hasHelmet", "stunned");
        strong.AddComponent<stalfosMovement>();
        strong.AddComponent<strongStalfosDamage>();
        DropsB(strong);
        // Blade traps go under the room rather than the enemies object and get no HasHealth, so
        // Status never lists them. (2, 2) and (13, 8) are opposite floor corners.
        foreach (Vector2 at in new[] { new Vector2(2, 2), new Vector2(13, 8) })
        {
            GameObject blade = Box(Make("Blade Trap", room, at.x, at.y, "enemy"), 0.9f, 0.9f, true);
            blade.AddComponent<bladeTrapMovement>();
            blade.AddComponent<dealsDamage>();
        }
    }

    /// <summary>
    /// Origin (32, 33): aquamentus, the first child of its room's enemies.
    /// </summary>
    public static void BossRoom()
    {
        Transform room = Make("Boss Room", null, 32, 33).transform;
        Walls(room, false, true, false, false);
        roomEnemies enemies = Enemies(room, room.position, 1);
        GameObject boss = Enemy("Aquamentus", enemies.transform, 11, 5, 3, "oddFrame", "stunned");
        // Enemy made the box 0.9, and only the boss is enlarged to 1.5. It gets no drop component.
        boss.GetComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1);
        boss.AddComponent<aquamentusMovement>().projectile = projectile;
        boss.AddComponent<enemyDamage>();
    }

    /// <summary>
    /// Origin (48, 0): pushing the block up opens the special door to the old man's room.
    /// </summary>
    public static void BlockRoom()
    {
        Transform room = Make("Block Room", null, 48, 0).transform;
        Walls(room, true, false, true, false);
        GameObject block = Box(Make("Movable Block", room, 10, 5), 1, 1, false);
        block.AddComponent<MovableBlock>().movable_UP = true;
        // The special door sits at (7.5, 9.5), where Walls put the top doorway, and its solid 2 by
        // 2 box fills that gap from 6.5 to 8.5.
        block.AddComponent<OldManRoomTrigger>().specialDoor = Box(Make("Special Door", room, 7.5f, 9.5f, "wall"), 2, 2, false);
    }

    /// <summary>
    /// Origin (48, 11): entering shows the old man's text, typed out a letter at a time.
    /// </summary>
    public static void OldManRoom()
    {
        Transform room = Make("Old Man Room", null, 48, 11).transform;
        Walls(room, false, true, false, false);
        GameObject text = Make("Old Man Text", room, 7.5f, 7);
        text.AddComponent<Text>().text = "THE BLOCK WAS THE KEY. WELL DONE.";
        text.AddComponent<TypewriterEffect>().player_movement = player.GetComponent<ArrowKeyMovement>();
        // The text starts hidden; the trigger below keeps the reference to it.
        text.SetActive(false);
        Box(Make("Old Man Trigger", room, 7.5f, 5), 12, 7, true).AddComponent<OldManRoom>().Text = text;
    }
}
