// The prefabs the scripts load or hold, registered by the path they use.
//
// Track: every tile sits on a whole z; a tile's top is y 0.5, where the player (root y 1) stands. Blocks are 23
// long and BlockManager puts them at z 44, 67, 90 ... (the first two are always Beginner0 and Beginner1; the
// player starts on the first tile at z 44). A row below gives local z 0..22 of each block, one letter a unit:
//   L land tile (PlatformDark / PlatformLight, tag platform)   _ water (nothing: the player sinks and drowns)
//   S SinkingPlatform (sinks 1 s after landing: "turtle")      C crocodile (tag crocodile)
//   K shark (tag shark)                                        H hippo (tag hippo)
//   P pit (tag pit, on land)                                   G cargo ships crossing (cargofront/left/right)
//   U porcupine (Porcupyne, PorcupineDeath "porcupine")        T trucks crossing (RhinoDeath "truckside")
//   R rhinos (RhinoObstacle, RhinoDeath "rhino")
// Each hazard covers the player's lane (x 0) at its z, so landing on it ends the run; land hazards stand on
// untagged ground, so a revive goes back to the last real platform.
//
//   Beginner0    LLLLL_LLLL__LLLLL_LLLLL      Easy0    LLL_C_LLLL__LLLL_K_LLLL
//   Beginner1    LLLL__LLS_LLLL_LLLL__LL      Easy1    LLLL_K__LLL_S_LLLL_C_LL
//   Beginner2    LLL_S_LLLL___LLL_SS_LLL      Easy2    LL_CC_LLLL_S__LLLL__LLL
//   Beginner3    LLLLL___LLL_LLLL__LLLLL      Easy3    LLL__K_LLLLL_C_LLL___LL
//   Beginner4    LL_LLL_S_LLLL__LLL_LLLL      Easy4    LLLL_S_S_LLLL__K__LLLLL
//   Medium0      LLL_H_LLLPLLL__G__LLLLL      Hard0    LLLULLL_K_LLLRLLLL_G_LL
//   Medium1      LLLL_G_LLLL_H_LLPLL_LLL      Hard1    LLLL_H_LLULLLTLLL__C_LL
//   Medium2      LL__H__LLLPPLLL_C_LLLLL      Hard2    LL_S_LLRLLLLPLLL_G_LULL
//   Medium3      LLL_G_G_LLLL_K_LLLPLLLL      Hard3    LLLTLLL__K__LLLULLL_H_L
//   Medium4      LLLL_H_LLLL__G__LLPLLLL      Hard4    LLRLLL_C_LLLTLLLL_G_LLL
//   SuperHard0   LLTLL_K_LLULLL_G_LLRLLL
//   SuperHard1   LLL_C_S_LLTLLPLL__H__LL
//   SuperHard2   LLUL_G_LLTL_K_LLRL_S_LL
//   SuperHard3   LLLPLL__C__LLTLLL_G_LLL
//   SuperHard4   LLRLL_H_LLULLTLL__K__LL
// Themes: Beginner and Easy green, Medium snow, Hard desert, SuperHard city.
using System.Collections.Generic;
using UnityEngine;
using static Kit;

static class Prefabs
{
    public const int TierCount = 5;

    // How deep along z every box on the track is; the player's is half as deep. A hop of 7 into one tile of water
    // drifts 0.64 past that tile's centre before it sinks straight down, and a hop of 7 over a hazard row is 0.6
    // past the row when it drops to the row's trigger: neither meets the next box.
    public const float Depth = 0.4f;

    static readonly string[] Tiers = { "Beginner", "Easy", "Medium", "Hard", "SuperHard" };
    static readonly eBlockType[] Types = { eBlockType.Beginner, eBlockType.Easy, eBlockType.Medium, eBlockType.Hard, eBlockType.SuperHard };
    static readonly string[] Themes = { "green", "green", "snow", "desert", "city" };
    static readonly string[][] Layouts =
    {
        new[] { "LLLLL_LLLL__LLLLL_LLLLL", "LLLL__LLS_LLLL_LLLL__LL", "LLL_S_LLLL___LLL_SS_LLL", "LLLLL___LLL_LLLL__LLLLL", "LL_LLL_S_LLLL__LLL_LLLL" },
        new[] { "LLL_C_LLLL__LLLL_K_LLLL", "LLLL_K__LLL_S_LLLL_C_LL", "LL_CC_LLLL_S__LLLL__LLL", "LLL__K_LLLLL_C_LLL___LL", "LLLL_S_S_LLLL__K__LLLLL" },
        new[] { "LLL_H_LLLPLLL__G__LLLLL", "LLLL_G_LLLL_H_LLPLL_LLL", "LL__H__LLLPPLLL_C_LLLLL", "LLL_G_G_LLLL_K_LLLPLLLL", "LLLL_H_LLLL__G__LLPLLLL" },
        new[] { "LLLULLL_K_LLLRLLLL_G_LL", "LLLL_H_LLULLLTLLL__C_LL", "LL_S_LLRLLLLPLLL_G_LULL", "LLLTLLL__K__LLLULLL_H_L", "LLRLLL_C_LLLTLLLL_G_LLL" },
        new[] { "LLTLL_K_LLULLL_G_LLRLLL", "LLL_C_S_LLTLLPLL__H__LL", "LLUL_G_LLTL_K_LLRL_S_LL", "LLLPLL__C__LLTLLL_G_LLL", "LLRLL_H_LLULLTLL__K__LL" },
    };

    public static GameObject Coin;
    static GameObject tree;
    static Texture2D[] textures;
    static Mesh[] meshes;

    public static void Register()
    {
        textures = new Texture2D[8];
        string[] textureNames = { "green", "greenDark", "snow", "snowDark", "desert", "desertDark", "city", "cityDark" };
        for (int i = 0; i < textures.Length; i++)
        {
            textures[i] = new Texture2D(4, 4);
            textures[i].name = textureNames[i];
        }
        meshes = new Mesh[] { new Mesh(), new Mesh() };
        tree = Engine.Prefab("Tree", MakeTree);
        Coin = Engine.Prefab("Coin", MakeCoin);

        for (int t = 0; t < Tiers.Length; t++)
        {
            for (int i = 0; i < TierCount; i++)
            {
                int tier = t, index = i;
                Engine.RegisterResource("Platforms/" + Tiers[t] + i, Engine.Prefab(Tiers[t] + i, () => MakeBlock(tier, index)));
            }
        }
        foreach (string[] row in Kit.Data("data/character"))
        {
            string name = row[0];
            Engine.RegisterResource("Characters/" + name, Engine.Prefab(name, () =>
            {
                GameObject character = New(null, name, 0f, 0f, 0f);
                Anim(character);
                Art(character, "Body");
                return character;
            }));
        }
        Engine.RegisterResource("prefabs/Elephant", Engine.Prefab("Elephant", () =>
        {
            GameObject elephant = New(null, "Elephant", 0f, 0f, 0f);
            Art(elephant, "Body");
            Box(elephant, 2f, 2f, 2f, 0f, true);
            Anim(elephant);
            elephant.AddComponent<Elephant>().speed = 30f;
            return elephant;
        }));
        Engine.RegisterResource("prefabs/Soul", Engine.Prefab("Soul", () =>
        {
            GameObject soul = New(null, "Soul", 0f, 0f, 0f);
            Anim(soul);
            return soul;
        }));
        Engine.RegisterResource("prefabs/friendOnLevel", Engine.Prefab("friendOnLevel", () =>
        {
            GameObject friend = New(null, "friendOnLevel", 0f, 0f, 0f);
            Text(friend, "friend_name", "");
            Text(friend, "friend_score", "");
            return friend;
        }));
        Engine.RegisterResource("Images/profile", new Texture2D(64, 64));
    }

    // A land tile at z: solid, 3 wide, its top at y 0.5.
    public static GameObject Tile(GameObject parent, int z)
    {
        GameObject tile = Tag(New(parent, z % 2 == 0 ? "PlatformLight" : "PlatformDark", 0f, 0f, z), "platform");
        tile.AddComponent<Renderer>();
        Box(tile, 3f, 1f, Depth, 0f, false);
        return tile;
    }

    static GameObject MakeBlock(int tier, int index)
    {
        GameObject block = New(null, Tiers[tier] + index, 0f, 0f, 0f);
        string layout = Layouts[tier][index];
        for (int z = 0; z < layout.Length; z++)
        {
            switch (layout[z])
            {
                case 'L': Tile(block, z); break;
                case 'S': SinkingAt(block, z); break;
                case 'C': CrocodileAt(block, z); break;
                case 'K': SharkAt(block, z); break;
                case 'H': HippoAt(block, z); break;
                case 'P': PitAt(block, z); break;
                case 'G': MoversAt(block, z, "CargoShips", "CargoShip", false); break;
                case 'T': MoversAt(block, z, "Trucks", "Truck", true); break;
                case 'U': PorcupineAt(block, z); break;
                case 'R': RhinosAt(block, z); break;
            }
        }
        Scenery(block, Themes[tier], tier < 3);
        Block script = block.AddComponent<Block>();
        script.BlockType = Types[tier];
        script.BlockNO = index;
        return block;
    }

    // A low trigger over a tile: it meets a player standing there, not one flying over.
    static BoxCollider Zone(GameObject go, float width)
    {
        return Box(go, width, 0.3f, Depth, 0.5f, true);
    }

    // Solid ground that is not a platform, so it never becomes the revive point.
    static GameObject Ground(GameObject parent, string name, float z)
    {
        GameObject ground = New(parent, name, 0f, 0f, z);
        ground.AddComponent<Renderer>();
        Box(ground, 3f, 1f, Depth, 0f, false);
        return ground;
    }

    static void SinkingAt(GameObject block, int z)
    {
        GameObject go = New(block, "SinkingPlatform", 0f, 0f, z);
        Zone(go, 1f);
        Anim(go);
        Audio(go);
        Tile(go, 0).name = "Platform";
        SinkingPlatform sinking = go.AddComponent<SinkingPlatform>();
        sinking.sound1 = new AudioClip();
        sinking.rippleVFX = Particles(go, "RippleVFX");
        sinking.sinkAfter = 1f;
    }

    static void CrocodileAt(GameObject block, int z)
    {
        GameObject go = New(block, "Crocodile", 0f, 0f, z);
        Zone(go, 1f);
        Anim(go);
        Audio(go);
        GameObject mouth = Obj(go, "CrocodileMouthArt");
        Art(mouth, "Crocodile_upper_part");
        Anim(mouth);
        mouth.AddComponent<CrocodileAnimation>();
        Art(go, "Shadow");
        GameObject body = Tag(Art(go, "Body"), "crocodile");
        Box(body, 1.5f, 1f, Depth, 0f, false);
        Crocodile crocodile = go.AddComponent<Crocodile>();
        crocodile.sound1 = new AudioClip();
        crocodile.sound2 = new AudioClip();
        crocodile.rippleVFX = Particles(go, "RippleVFX");
    }

    static void SharkAt(GameObject block, int z)
    {
        GameObject go = Tag(New(block, "Shark", 0f, 0f, z), "shark");
        Art(go, "Fin");
        Box(go, 1f, 1f, Depth, 0f, false);
        Anim(go);
        Audio(go);
        Particles(go, "RippleVFX");
        SharkObstackle shark = go.AddComponent<SharkObstackle>();
        shark.minTime = 2f;
        shark.maxTime = 4f;
        shark.waterSplashVFX = Particles(go, "WaterSplashVFX");
        shark.gettingIntoWater = new AudioClip();
        shark.gettingOutofWater = new AudioClip();
    }

    static void HippoAt(GameObject block, int z)
    {
        GameObject go = Tag(New(block, "Hippo", 0f, 0f, z), "hippo");
        Art(go, "Body");
        Box(go, 1.5f, 1f, Depth, 0f, false);
        Anim(go);
        go.AddComponent<HippoGoInandOut>();
    }

    static void PitAt(GameObject block, int z)
    {
        GameObject go = Tag(New(block, "Pit", 0f, 0f, z), "pit");
        Art(go, "PitArt");
        Box(go, 3f, 1f, Depth, 0f, false);
        PitObstacle pit = go.AddComponent<PitObstacle>();
        pit.minScaleX = 0.8f;
        pit.maxScaleX = 1.2f;
    }

    // Three movers 4 wide, 4 apart, wrapping over x -6..6, so one always covers x 0. Ships are solid and tagged;
    // trucks run on a road and kill through their RhinoDeath trigger.
    static void MoversAt(GameObject block, int z, string groupName, string name, bool trucks)
    {
        GameObject group = New(block, groupName, 0f, 0f, z);
        if (trucks)
        {
            Ground(group, "Road", 0f);
        }
        string[] tags = { "cargofront", "cargoleft", "cargoright" };
        for (int k = 0; k < 3; k++)
        {
            GameObject mover = New(group, name, 4f * k - 4f, 0f, 0f);
            Art(mover, "Art");
            CargoShip ship = mover.AddComponent<CargoShip>();
            ship.nameOfArt = "Art";
            ship.speed = trucks ? 3f : 2f;
            ship.leftEnding = 6f;
            ship.rightEnding = -6f;
            ship.leftRotation = new Vector3(0f, 180f, 0f);
            ship.rightRotation = Vector3.zero;
            if (trucks)
            {
                Zone(mover, 4f);
                mover.AddComponent<RhinoDeath>().deathName = "truckside";
            }
            else
            {
                Tag(mover, tags[k]);
                Box(mover, 4f, 1f, Depth, 0f, false);
            }
        }
        group.AddComponent<CargoShipParent>();
    }

    static void PorcupineAt(GameObject block, int z)
    {
        Ground(block, "Ground", z);
        GameObject go = New(block, "Porcupyne", 0f, 0f, z);
        GameObject art = Art(go, "Porcupine");
        Anim(go);
        LionObstacle lion = go.AddComponent<LionObstacle>();
        lion.speed = 1f;
        lion.leftEnding = -3f;
        lion.rightEnding = 3f;
        // The porcupine paces the whole row, so the trigger spans its path.
        GameObject zone = New(go, "PorcupineDeath", 0f, 0f, 0f);
        Zone(zone, 7f);
        PorcupineDeath death = zone.AddComponent<PorcupineDeath>();
        death.deathName = "porcupine";
        death.pocupine_body = art.transform;
    }

    static void RhinosAt(GameObject block, int z)
    {
        GameObject go = New(block, "Rhinos", 0f, 0f, z);
        GameObject ground = Ground(go, "EnvironmentObjsRhinos", 0f);
        Anim(ground);
        for (int k = 0; k < 2; k++)
        {
            GameObject rhino = New(go, "Rhino", 4f * k - 2f, 0.8f, 0f);
            Art(rhino, "Body");
            Anim(rhino);
            rhino.AddComponent<RinoAnimation>();
        }
        GameObject zone = New(go, "RhinoDeath", 0f, 0f, 0f);
        Zone(zone, 7f);
        zone.AddComponent<RhinoDeath>().deathName = "rhino";
        Anim(go);
        RhinoObstacle herd = go.AddComponent<RhinoObstacle>();
        herd.minTime = 3f;
        herd.maxTime = 6f;
    }

    // The block's look: a PrefabTheme whose children are all tagged (banks, props, a side animal), a bush that
    // grows a tree, and a stone.
    static void Scenery(GameObject block, string theme, bool waterAnimal)
    {
        GameObject look = New(block, "Theme", 0f, 0f, 0f);
        for (int side = 0; side < 2; side++)
        {
            GameObject bank = Tag(New(look, side == 0 ? "BankLeft" : "BankRight", side == 0 ? -4f : 4f, 0f, 11f), "platform");
            bank.AddComponent<Renderer>();
            PlatformSelection platform = bank.AddComponent<PlatformSelection>();
            platform.lightShade = side == 1;
            platform.green = textures[0];
            platform.greenDark = textures[1];
            platform.snow = textures[2];
            platform.snowDark = textures[3];
            platform.desert = textures[4];
            platform.desertDark = textures[5];
            platform.city = textures[6];
            platform.cityDark = textures[7];
        }

        GameObject props = Tag(New(look, "Props", -6f, 0f, 5f), "object");
        ObjectSelection objects = props.AddComponent<ObjectSelection>();
        objects.leftMin = -9f;
        objects.leftMax = -5f;
        objects.rightMin = 5f;
        objects.rightMax = 9f;
        objects.greenObj1 = Art(props, "GreenObj1");
        objects.greenObj2 = Art(props, "GreenObj2");
        objects.snowObj1 = Art(props, "SnowObj1");
        objects.snowObj2 = Art(props, "SnowObj2");
        objects.desertObj1 = Art(props, "DesertObj1");
        objects.desertObj2 = Art(props, "DesertObj2");
        objects.cityObj1 = Art(props, "CityObj1");
        objects.cityObj2 = Art(props, "CityObj2");

        GameObject animal = Tag(New(look, "Animal", 6f, 0f, 15f), "obstacle");
        Anim(animal);
        ObstacleSelection obstacle = animal.AddComponent<ObstacleSelection>();
        obstacle.waterObstacle = waterAnimal;
        obstacle.speed = 1f;
        obstacle.greenObstacleWater = Art(animal, "GreenWater");
        obstacle.greenObstacleLand = Art(animal, "GreenLand");
        obstacle.snowObstacleWater = Art(animal, "SnowWater");
        obstacle.snowObstacleLand = Art(animal, "SnowLand");
        obstacle.desertObstacleWater = Art(animal, "DesertWater");
        obstacle.desertObstacleLand = Art(animal, "DesertLand");
        obstacle.cityObstacleWater = Art(animal, "CityWater");
        obstacle.cityObstacleLand = Art(animal, "CityLand");
        // Added after its children's selections, so it starts after ObstacleSelection has hidden every variant.
        look.AddComponent<PrefabTheme>().themeName = theme;

        EnvironmentObject bush = New(block, "Bush", -7f, 0f, 3f).AddComponent<EnvironmentObject>();
        bush.tree = tree;
        bush.leftMin = -9f;
        bush.leftMax = -6f;
        bush.rightMin = 6f;
        bush.rightMax = 9f;
        bush.minSize = 0.8f;
        bush.maxSize = 1.2f;

        StoneObject stone = New(block, "Stone", 7f, 0f, 9.5f).AddComponent<StoneObject>();
        stone.leftMin = -9f;
        stone.leftMax = -6f;
        stone.rightMin = 6f;
        stone.rightMax = 9f;
        stone.minSize = 0.5f;
        stone.maxSize = 1f;
        stone.angles = new List<float> { 0f, 90f, 180f, 270f };
    }

    static GameObject MakeTree()
    {
        GameObject go = New(null, "Tree", 0f, 0f, 0f);
        GameObject mesh = Art(go, "Mesh");
        mesh.AddComponent<MeshFilter>();
        TreeObject tree = go.AddComponent<TreeObject>();
        tree.tree1 = meshes[0];
        tree.tree2 = meshes[1];
        tree.leftMin = -0.5f;
        tree.leftMax = 0f;
        tree.rightMin = 0f;
        tree.rightMax = 0.5f;
        tree.minSize = 0.8f;
        tree.maxSize = 1.2f;
        return go;
    }

    // Tag coin, a trigger, a renderer, the value text and the popup text with its animation.
    static GameObject MakeCoin()
    {
        GameObject coin = Tag(New(null, "Coin", 0f, 0f, 0f), "coin");
        Box(coin, 0.6f, 0.6f, 0.6f, 0f, true);
        coin.AddComponent<Renderer>();
        Text(coin, "value", "");
        Anim(Text(coin, "popup", "").gameObject);
        coin.AddComponent<Coin>();
        return coin;
    }
}
