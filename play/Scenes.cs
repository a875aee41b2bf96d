// Play's scenes and prefabs: what the Unity editor held, built from the game's own scripts with the
// names, tags and children that they look up, and blank placeholder art and sound.
using UnityEngine;

static class Scenes
{
    /// <summary>
    /// Registered as blank sprites under these names so that Resources.Load finds each one. Only
    /// the name is set.
    /// </summary>
    static readonly string[] Sprites = { "head1", "head4", "wall41", "wall42", "wall43", "wall44", "wall45", "crass" };
    /// <summary>
    /// Each clip lasts one second and is named by the part of its path after the first '/'.
    /// sounds/Arrow gives Arrow, and DeathBee, with no '/', keeps its whole name because IndexOf
    /// gives -1 and Substring starts at 0.
    /// </summary>
    static readonly string[] Sounds = { "sounds/Arrow", "sounds/WallBreakone", "sounds/WallBreakTwo", "sounds/RabitDeath",
        "sounds/NutsFall", "sounds/End", "sounds/Jin2Death", "sounds/MonsterElectric", "sounds/MonsterArrow",
        "sounds/MonsterDeath", "DeathBona1", "DeathBona2", "DeathBee" };

    /// <summary>
    /// Reset empties the asset table, so this must run after Engine.Reset and before a scene is
    /// built. Each prefab is built like a scene object and then handed to Register. Register takes
    /// its whole hierarchy out of the live object list, so prefabs neither step nor collide.
    /// </summary>
    public static void RegisterAssets()
    {
        foreach (string name in Sprites) Resources.Register(name, new Sprite { name = name });
        foreach (string path in Sounds) Resources.Register(path, new AudioClip { name = path.Substring(path.IndexOf('/') + 1), length = 1f });
        foreach (string name in new[] { "arrow1", "arrow11" })
        {
            // Each arrow prefab has an empty root and an arrow_head with a body, a 0.4 by 0.2
            // trigger and arrow_rotation. Behind the head, 0.2 back, is an arrow_tail with a
            // sprite renderer.
            GameObject arrow = Make(name, 0f, 0f);
            GameObject head = Make("arrow_head", 0f, 0f, arrow);
            head.AddComponent<Rigidbody2D>();
            Box(head, 0.4f, 0.2f, true);
            head.AddComponent<arrow_rotation>();
            Make("arrow_tail", -0.2f, 0f, head).AddComponent<SpriteRenderer>();
            Resources.Register(name, arrow);
        }
        // The bomb has a body with the default gravity scale of 1 and no collider, so it falls and
        // touches nothing.
        GameObject bomb = Make("machine_bomb", 0f, 0f);
        bomb.AddComponent<Rigidbody2D>();
        Resources.Register("machine_bomb", bomb);
        // Dialog prefabs, whose buttons are laid out left to right in the order given.
        Resources.Register("LevelFailObj", Dialog("LevelFailObj", "LevelFailRetry", "LevelFailExit"));
        Resources.Register("LevelComplateObj", Dialog("LevelComplateObj", "LevelCompleteNext", "LevelCompleteRetry"));
        Resources.Register("LevelMonsterObj", Dialog("LevelMonsterObj", "MonsterNext"));
        foreach (string name in new[] { "Capman", "NoCape", "Female" })
        {
            // Set up like a single Rabit, with ComeIn added and no Level.
            MaoveDadObj minion = Walker(name, 0f, 0f, "Enemy").AddComponent<MaoveDadObj>();
            minion.x = -1f;
            minion.type = "single";
            minion.ComeIn = "Monster";
            Resources.Register(name, minion.gameObject);
        }
    }

    /// <summary>
    /// Engine.Load calls this after clearing the old scene. Scenes 0, 1, 14 and 15 are screens of
    /// buttons only; any other number gets a level layout from Level.
    /// </summary>
    public static void Build(int level)
    {
        if (level == 0)
        {
            Button("PlayGame", 300, 300, 200, 60);
            Button("Help", 300, 200, 200, 60);
            Button("ExitGame", 300, 100, 200, 60);
            Button("sound_btn", 700, 400, 80, 60);
        }
        else if (level == 1)
        {
            // Twelve level buttons in 4 columns 160 pixels apart and 3 rows 110 apart, top row
            // first. Btn1 is at (100, 320), Btn5 at (100, 210) and Btn12 at (580, 100).
            for (int k = 1; k <= 12; k++) Button("Btn" + k, 100 + (k - 1) % 4 * 160, 320 - (k - 1) / 4 * 110, 120, 80, null, k);
            Button("restart", 20, 20, 100, 50);
        }
        else if (level == 14)
        {
            Button("EndPlayagain", 300, 200, 200, 60);
            Button("restart", 20, 20, 100, 50);
        }
        else if (level == 15) Button("Go", 300, 100, 200, 60);
        else Level(level);
    }

    // The shared layout of levels 1-12 (scenes 2-13), then each scene's creatures.
    static void Level(int level)
    {
        // Scenes 9 to 13 reuse the creature sets of 2 to 6: level 9 gives kind 2 and 12 gives kind
        // 5. Level 13 gives kind 6, but the branches below test level 6 itself, so 13 falls into
        // the first branch instead.
        int kind = level > 8 ? level - 7 : level;
        Make("Main Camera", 0f, 0f, null, "MainCamera").AddComponent<Camera>().transform.localPosition = new Vector3(0f, 0f, -10f);
        GameObject bow = Make("bow", -3.5f, -1f);
        Make("tip", 0.5f, 0f, bow);
        Box(bow, 1f, 1f, true);
        bow.AddComponent<launcher>().force = 10;
        Make("squirrel_head", -3.6f, -0.3f).AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("head1");
        Bar("ArrowHealthBarr", "red", -3.5f, 2f, null);
        GameObject wall = Make("wall4", -1.5f, -1.2f, null, "wall");
        // The wall is a trigger except in kind 5 (levels 5 and 12), where it is solid and so
        // collides rather than triggers.
        Box(wall, 0.4f, 1.6f, kind != 5);
        wall.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "wall4" };
        // Its power bar hangs 1.1 above the wall and starts hidden.
        Bar("power_scale", "red", 0f, 1.1f, wall).SetActive(false);
        wall.AddComponent<wall_collide>();
        Make("AdmobVNTISInterstitialObject", 0f, 0f).AddComponent<AdmobVNTIS_Interstitial>();
        // Two fruit boxes share the name f4. In kinds 3 and 4 (levels 3, 4, 10 and 11) the lower
        // one is tagged TopFruites.
        Box(Make("f4", -2.3f, -0.4f, null, "fruits"), 0.4f, 1f, true);
        Box(Make("f4", -3f, -1.6f, null, kind == 3 || kind == 4 ? "TopFruites" : "fruits"), 0.4f, 0.5f, true);
        // fruite1 and fruite2 sit at x -3.6 and -3.2, each tagged with its own name.
        for (int i = 1; i <= 2; i++) Make("fruite" + i, -4f + 0.4f * i, 2.1f, null, "fruite" + i).AddComponent<SpriteRenderer>().sprite = new Sprite { name = "nut" };
        GameObject text = Make("WallText", 0f, 2.2f);
        // score gets the GUIText of its own object.
        text.AddComponent<score>().WallText = text.AddComponent<GUIText>();
        Button("TopGameQuit", 720, 430, 70, 40);
        Button("TopGameRetry", 640, 430, 70, 40);

        // Level 13 also gets the two rabbits, with the second tagged Monster1, plus a MonsterDie
        // object.
        if (kind == 2 || level == 13)
        {
            Rabit(3.8f, -1f, "single", null, "Enemy");
            Rabit(4.2f, -1.6f, "single", null, level == 13 ? "Monster1" : "Enemy");
            if (level == 13) Make("MonsterDie", 0f, 0f).AddComponent<MonsterDie>();
        }
        else if (kind == 3)
        {
            Man("man11", 3.8f, -1f);
            Man("Man12", 4.2f, -1.6f);
            // A trigger strip just behind the bow.
            Box(Make("EnemyReturn", -3.6f, -1.2f), 0.2f, 1.6f, true);
        }
        else if (kind == 4)
        {
            MoveDadObjCp dad = Walker("Rabit", 3.8f, -1f, "Enemy").AddComponent<MoveDadObjCp>();
            dad.x = -1f;
            // The walker carries an extra 0.3 by 0.3 trigger child named f3, added after its
            // fruit.
            Box(Make("f3", 0.3f, 0.3f, dad.gameObject), 0.3f, 0.3f, true);
            Rabit(4.2f, -1.6f, "double", "after", "Enemy");
        }
        else if (kind == 5)
        {
            GameObject walker = Walker("Rabit", 4.2f, -1f, "Enemy");
            // Kind 5 has a single walker, driven by FlyingObjectMover instead of MaoveDadObj.
            walker.AddComponent<FlyingObjectMover>().x = -1f;
        }
        else if (level == 6)
        {
            Bee("bee", 3.5f);
            Bee("BeeBig", 4.2f);
            // Besides the two bees at y 0, a third walker at y 1.5 is driven by move_bee.
            // BeeReturn is a trigger near the bow at that height.
            move_bee bee = Walker("bee2", 4f, 1.5f, "Enemy").AddComponent<move_bee>();
            bee.x = -0.8f;
            Box(Make("BeeReturn", -3f, 1.5f), 0.4f, 0.6f, true);
        }
        else if (level == 7)
        {
            GameObject gun = Make("gun", -2f, -1.5f);
            // posGun is a child 0.5 to the right of the gun.
            gun.AddComponent<gun>().posGun = Make("posGun", 0.5f, 0f, gun);
            Make("heli_01", 2f, 1.5f);
            GameObject rabbit = Make("rabbit", 3f, -1.8f);
            // The rabbit has a body without gravity but no collider, so no contact reaches it. The
            // target box at (0.5, 0) carries arrow_static.
            rabbit.AddComponent<Rigidbody2D>().gravityScale = 0f;
            rabbit.AddComponent<move_rabit>();
            Box(Make("target", 0.5f, 0f), 0.3f, 1.6f, true).gameObject.AddComponent<arrow_static>();
        }
        else if (level == 8)
        {
            // Box reuses the collider that Walker added, turning it into a solid 1.2 by 2.4 box.
            GameObject boss = Walker("Monster", 4.2f, 0.3f, "Monster1");
            Box(boss, 1.2f, 2.4f, false);
            Bar("MonsterPower", "RedPower", 0f, 1.4f, boss).SetActive(false);
            boss.AddComponent<Monster>().x = -0.5f;
            // A small trigger at x 2.6, between the wall and the boss's start at 4.2.
            Box(Make("MonsterStayColidder", 2.6f, 0.3f), 0.2f, 0.2f, true);
            Make("MonsterDie", 0f, 0f).AddComponent<MonsterDie>();
        }
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        // Attached before the position is set, so x and y are local to the parent. Objects left
        // Untagged are printed by Show without a tag.
        if (parent != null) g.transform.Attach(parent.transform);
        g.transform.localPosition = new Vector3(x, y, 0f);
        return g;
    }

    static BoxCollider2D Box(GameObject g, float width, float height, bool trigger)
    {
        // A second call resizes the existing box rather than adding another.
        BoxCollider2D box = g.GetComponent<BoxCollider2D>() ?? g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    // A bar whose red child is scaled in x from 0 to 1.
    static GameObject Bar(string name, string red, float x, float y, GameObject parent)
    {
        GameObject bar = Make(name, x, y, parent);
        // The red child starts at x scale 0, an empty bar.
        Make(red, 0f, 0f, bar).transform.localScale = new Vector3(0f, 1f, 1f);
        return bar;
    }

    static GameObject Button(string name, float x, float y, float width, float height, GameObject parent = null, int levelno = 0)
    {
        // The object stays at the origin. HitTest uses only pixelInset, in the same screen pixels
        // as press X Y.
        GameObject g = Make(name, 0f, 0f, parent);
        GUITexture texture = g.AddComponent<GUITexture>();
        texture.pixelInset = new Rect(x, y, width, height);
        // Level buttons start with the locked texture. Every button still gets its _normal and
        // _selected textures for buttonScript.
        texture.texture = new Texture2D { name = levelno > 0 ? "locked" : name + "_normal" };
        buttonScript button = g.AddComponent<buttonScript>();
        button.normalBtnImage = new Texture2D { name = name + "_normal" };
        button.SelecterBtnImage = new Texture2D { name = name + "_selected" };
        button.levelno = levelno;
        return g;
    }

    static GameObject Dialog(string name, params string[] buttons)
    {
        GameObject dialog = Make(name, 0f, 0f);
        // Buttons 140 by 60 at y 200 and x 250, 410 and 570. They are children of the dialog, so
        // they belong to its prefab.
        for (int i = 0; i < buttons.Length; i++) Button(buttons[i], 250 + 160 * i, 200, 140, 60, dialog);
        return dialog;
    }

    // A creature: a body without gravity, a box, an Animator and, as child 0, the inactive fruit
    // that it carries home.
    static GameObject Walker(string name, float x, float y, string tag)
    {
        GameObject g = Make(name, x, y, null, tag);
        g.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box(g, 0.5f, 0.5f, false);
        g.AddComponent<Animator>();
        Make("fruit", 0f, 0.3f, g).SetActive(false);
        return g;
    }

    static void Rabit(float x, float y, string type, string level, string tag)
    {
        // Every rabbit is named Rabit. The level argument goes to its Level field and may be null.
        MaoveDadObj rabit = Walker("Rabit", x, y, tag).AddComponent<MaoveDadObj>();
        rabit.x = -1f;
        rabit.type = type;
        rabit.Level = level;
    }

    static void Man(string name, float x, float y)
    {
        GameObject g = Walker(name, x, y, "Enemy");
        // Each man has a hidden power bar 0.5 above it.
        Bar("Man1PowerScale", "Man1Red", 0f, 0.5f, g).SetActive(false);
        maove_man man = g.AddComponent<maove_man>();
        man.x = -1f;
        man.type = "double";
        man.Level = "before";
    }

    static void Bee(string name, float x)
    {
        // Bees stand at y 0 with Level left unset.
        MaoveDadObj bee = Walker(name, x, 0f, "Enemy").AddComponent<MaoveDadObj>();
        bee.x = -1f;
        bee.type = "single";
    }
}
