/*
 * Places track blocks ahead of the player in a runner level. Prefabs are loaded into per-tier
 * catalogs and copied into per-tier pools of blocks that are free to use. Blocks are then placed
 * 23 units apart along z whenever the player nears the last one. SpawnBlock picks the tier and
 * coin value from the current group, and SetNewBlock takes a prefab out of that tier's pool,
 * places it and links it to the player and to this manager. AddIntoPool puts a prefab back when
 * its instance leaves the scene, and Reset rebuilds every pool and lays the two opening blocks
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockManager : MonoBehaviour {
    /// <summary>
    /// Counts the blocks placed in the current group; once it reaches noOfBlocksForLevel,
    /// SpawnBlock moves to the next group and sets it back to 0.
    /// </summary>
    public int blockNo;
    /// <summary>
    /// These counts set how many numbered prefabs InitializePrefabs loads for each tier, so each
    /// must match the assets that exist.
    /// </summary>
    public int noOfBeginnerBlocks;
    public int noOfEasyBlocks;
    public int noOfMediumBlocks;
    public int noOfHardBlocks;
    public int noOfSuperHardBlocks;
    private Transform playerCharacter;
    /// <summary>
    /// Tier that the next SetNewBlock draws from: 1 Beginner, 2 Easy, 3 Medium, 4 Hard, and any
    /// other value SuperHard.
    /// </summary>
    public int blockIndex;
    /// <summary>
    /// Each Coin reads this in its Start, so a coin shows the value that SpawnBlock set for the
    /// block it belongs to.
    /// </summary>
    public int coinValue = 1;
    /// <summary>
    /// Group length in single-player; in multiplayer SpawnBlock overwrites it on every call with
    /// the current size of the tier's pool.
    /// </summary>
    public int noOfBlocksForLevel = 5;
    public int blockGroup = 1;
    /// <summary>
    /// Pools of prefabs that are free to use: SetNewBlock removes the one it places and AddIntoPool
    /// adds it back, so a prefab is not drawn again while its instance is out.
    /// </summary>
    public List<GameObject> BeginnerBlock = new List<GameObject>();
    public List<GameObject> EasyBlock = new List<GameObject>();
    public List<GameObject> MediumBlock = new List<GameObject>();
    public List<GameObject> HardBlock = new List<GameObject>();
    public List<GameObject> SuperHardBlock = new List<GameObject>();
    /// <summary>
    /// Full catalogs, unchanged after InitializePrefabs; entry i is the asset loaded as
    /// "&lt;Tier&gt;i", and that index is the number AddIntoPool receives.
    /// </summary>
    public List<GameObject> BeginnerBlockAll = new List<GameObject>();
    public List<GameObject> EasyBlockAll = new List<GameObject>();
    public List<GameObject> MediumBlockAll = new List<GameObject>();
    public List<GameObject> HardBlockAll = new List<GameObject>();
    public List<GameObject> SuperHardBlockAll = new List<GameObject>();
    /// <summary>
    /// Instances currently placed; ResetAllBlockPositions destroys them all.
    /// </summary>
    public List<GameObject> blocksInScene = new List<GameObject>();
    private float BlockSize = 23f;
    /// <summary>
    /// z of the most recently placed block; every placement adds BlockSize before it sets the
    /// position.
    /// </summary>
    private float ZVal = 44f;

    void Awake() {
        // Finds the player by object name, so the scene needs an object called "MyCharacter" or
        // this line throws.
        playerCharacter = GameObject.Find("MyCharacter").transform;

        // Runs in Awake so the pools are already filled when Start's SpawnInitialBlocks draws from
        // them.
        InitializePrefabs();
    }

    void Start() {
        SpawnInitialBlocks();
    }

    void Update() {
        // Worked numbers: after the opening blocks ZVal is 67, so the threshold is 67 - 23 + 10 =
        // 54; the spawn moves ZVal to 90 and the threshold to 77, which gives one block per 23
        // units of progress, and only in the GamePlay state.
        if (playerCharacter.position.z >= ZVal - BlockSize + 10f && Globals.eGameState == eGameState.GamePlay)
            SpawnBlock();
    }

    void InitializePrefabs() {
        // Each loop loads "Platforms/<Tier>i" from Resources; a missing asset gives a null entry,
        // which fails only when that entry is instantiated.
        for (int i = 0; i < noOfBeginnerBlocks; i++) {
            BeginnerBlockAll.Add(Resources.Load("Platforms/Beginner" + i) as GameObject);
            // The pool starts as a full copy of the catalog, in catalog order.
            BeginnerBlock.Add(BeginnerBlockAll[i]);
        }
        for (int i = 0; i < noOfEasyBlocks; i++) {
            EasyBlockAll.Add(Resources.Load("Platforms/Easy" + i) as GameObject);
            EasyBlock.Add(EasyBlockAll[i]);
        }
        for (int i = 0; i < noOfMediumBlocks; i++) {
            MediumBlockAll.Add(Resources.Load("Platforms/Medium" + i) as GameObject);
            MediumBlock.Add(MediumBlockAll[i]);
        }
        for (int i = 0; i < noOfHardBlocks; i++) {
            HardBlockAll.Add(Resources.Load("Platforms/Hard" + i) as GameObject);
            HardBlock.Add(HardBlockAll[i]);
        }
        for (int i = 0; i < noOfSuperHardBlocks; i++) {
            SuperHardBlockAll.Add(Resources.Load("Platforms/SuperHard" + i) as GameObject);
            SuperHardBlock.Add(SuperHardBlockAll[i]);
        }
    }

    void SpawnBlock() {
        // In single-player the groups run 1 to 6 and then loop over 4 to 6, with coin values
        // rising from 1 to 2, then 4, then 5.
        if (!Globals.IsGameInMultiplayerMode) {
            switch (blockGroup) {
                case 1:
                    coinValue = 1;
                    blockIndex = 1;
                    blockNo++;
                    SetNewBlock();
                    break;
                case 2:
                    coinValue = 1;
                    blockIndex = 2;
                    blockNo++;
                    SetNewBlock();
                    break;
                case 3:
                    coinValue = 2;
                    // The integer Random.Range leaves out its upper bound, so this gives 2 or 3:
                    // an Easy or a Medium block at random.
                    blockIndex = Random.Range(2, 4);
                    blockNo++;
                    SetNewBlock();
                    break;
                case 4:
                    coinValue = 2;
                    blockIndex = 3;
                    blockNo++;
                    SetNewBlock();
                    break;
                case 5:
                    coinValue = 4;
                    // Gives 3 or 4: a Medium or a Hard block at random.
                    blockIndex = Random.Range(3, 5);
                    blockNo++;
                    SetNewBlock();
                    break;
                case 6:
                    coinValue = 4;
                    blockIndex = 4;
                    blockNo++;
                    SetNewBlock();
                    break;
                // Reached once blockGroup passes 6. It places one SuperHard block and sends the
                // group back to 4 with blockNo 0. With a group length of 5, the loop after that is
                // 5 blocks each of groups 4, 5 and 6, then this one SuperHard block.
                default:
                    coinValue = 5;
                    blockGroup = 4;
                    blockIndex = 5;
                    blockNo = 0;
                    SetNewBlock();
                    break;
            }
            // Example: SpawnInitialBlocks leaves blockNo at 1, so with a length of 5, group 1
            // places 4 more blocks before blockGroup becomes 2.
            if (blockNo >= noOfBlocksForLevel) {
                blockGroup++;
                blockNo = 0;
            }
        } else {
            // In multiplayer the tiers come in fixed order from 1 to 5, and each group lasts about
            // as many blocks as its pool holds.
            switch (blockGroup) {
                case 1:
                    // Read before SetNewBlock removes a prefab, so the group length is the pool
                    // size at that moment; it shrinks as prefabs are drawn and grows as
                    // AddIntoPool returns them.
                    noOfBlocksForLevel = BeginnerBlock.Count;
                    coinValue = 1;
                    blockIndex = 1;
                    blockNo++;
                    SetNewBlock();
                    break;
                case 2:
                    noOfBlocksForLevel = EasyBlock.Count;
                    coinValue = 1;
                    blockIndex = 2;
                    blockNo++;
                    SetNewBlock();
                    break;
                case 3:
                    noOfBlocksForLevel = MediumBlock.Count;
                    coinValue = 2;
                    blockIndex = 3;
                    blockNo++;
                    SetNewBlock();
                    break;
                case 4:
                    noOfBlocksForLevel = HardBlock.Count;
                    coinValue = 2;
                    blockIndex = 4;
                    blockNo++;
                    SetNewBlock();
                    break;
                case 5:
                    noOfBlocksForLevel = SuperHardBlock.Count;
                    coinValue = 4;
                    blockIndex = 5;
                    blockNo++;
                    SetNewBlock();
                    break;
                // After the SuperHard group the order wraps to Beginner, and this block counts
                // toward group 1.
                default:
                    noOfBlocksForLevel = BeginnerBlock.Count;
                    coinValue = 4;
                    blockGroup = 1;
                    blockIndex = 1;
                    blockNo++;
                    SetNewBlock();
                    break;
            }
            if (blockNo >= noOfBlocksForLevel) {
                blockGroup++;
                blockNo = 0;
            }
        }
    }

    /// <summary>
    /// Each case needs a non-empty pool: on an empty list Random.Range(0, 0) returns 0, and
    /// indexing the list at 0 throws. Single-player draws at random. Multiplayer takes the head of
    /// the list, and AddIntoPool appends to the end, so prefabs come round in a fixed queue order.
    /// </summary>
    void SetNewBlock() {
        GameObject newBlock;
        Block block;

        switch (blockIndex) {
            case 1:
                // ZVal moves forward first, so the new block sits exactly BlockSize beyond the
                // previous one.
                ZVal += BlockSize;
                if (!Globals.IsGameInMultiplayerMode) {
                    int random = Random.Range(0, BeginnerBlock.Count);
                    newBlock = Instantiate(BeginnerBlock[random]) as GameObject;
                    // Removing the prefab from the pool stops it being drawn again until
                    // AddIntoPool returns it.
                    BeginnerBlock.RemoveAt(random);
                } else {
                    newBlock = Instantiate(BeginnerBlock[0]) as GameObject;
                    BeginnerBlock.RemoveAt(0);
                }

                blocksInScene.Add(newBlock);
                newBlock.transform.position = new Vector3(0, 0, ZVal);

                // The prefab must carry a Block component. Init runs before playerCharacter and
                // manager are set on it.
                block = newBlock.GetComponent<Block>();
                block.Init();
                block.playerCharacter = playerCharacter;
                block.manager = this;

                // Single-player blocks get coins from GenerateCoin; multiplayer blocks call
                // ObstaclesFourLane instead.
                if (!Globals.IsGameInMultiplayerMode) {
                    block.GenerateCoin();
                } else {
                    block.ObstaclesFourLane();
                }
                blockIndex++;
                break;

            case 2:
                ZVal += BlockSize;
                if (!Globals.IsGameInMultiplayerMode) {
                    int random = Random.Range(0, EasyBlock.Count);
                    newBlock = Instantiate(EasyBlock[random]) as GameObject;
                    EasyBlock.RemoveAt(random);
                } else {
                    newBlock = Instantiate(EasyBlock[0]) as GameObject;
                    EasyBlock.RemoveAt(0);
                }

                blocksInScene.Add(newBlock);
                newBlock.transform.position = new Vector3(0, 0, ZVal);

                block = newBlock.GetComponent<Block>();
                block.Init();
                block.playerCharacter = playerCharacter;
                block.manager = this;

                if (!Globals.IsGameInMultiplayerMode) {
                    block.GenerateCoin();
                } else {
                    block.ObstaclesFourLane();
                }
                break;

            case 3:
                ZVal += BlockSize;
                if (!Globals.IsGameInMultiplayerMode) {
                    int random = Random.Range(0, MediumBlock.Count);
                    newBlock = Instantiate(MediumBlock[random]) as GameObject;
                    MediumBlock.RemoveAt(random);
                } else {
                    newBlock = Instantiate(MediumBlock[0]) as GameObject;
                    MediumBlock.RemoveAt(0);
                }

                blocksInScene.Add(newBlock);
                newBlock.transform.position = new Vector3(0, 0, ZVal);

                block = newBlock.GetComponent<Block>();
                block.Init();
                block.playerCharacter = playerCharacter;
                block.manager = this;

                if (!Globals.IsGameInMultiplayerMode) {
                    block.GenerateCoin();
                } else {
                    block.ObstaclesFourLane();
                }
                break;

            case 4:
                ZVal += BlockSize;
                if (!Globals.IsGameInMultiplayerMode) {
                    int random = Random.Range(0, HardBlock.Count);
                    newBlock = Instantiate(HardBlock[random]) as GameObject;
                    HardBlock.RemoveAt(random);
                } else {
                    newBlock = Instantiate(HardBlock[0]) as GameObject;
                    HardBlock.RemoveAt(0);
                }

                blocksInScene.Add(newBlock);
                newBlock.transform.position = new Vector3(0, 0, ZVal);

                block = newBlock.GetComponent<Block>();
                block.Init();
                block.playerCharacter = playerCharacter;
                block.manager = this;

                if (!Globals.IsGameInMultiplayerMode) {
                    block.GenerateCoin();
                } else {
                    block.ObstaclesFourLane();
                }
                break;

            // Covers blockIndex 5 and any other value outside 1 to 4, drawing from the SuperHard
            // pool.
            default:
                ZVal += BlockSize;
                if (!Globals.IsGameInMultiplayerMode) {
                    int random = Random.Range(0, SuperHardBlock.Count);
                    newBlock = Instantiate(SuperHardBlock[random]) as GameObject;
                    SuperHardBlock.RemoveAt(random);
                } else {
                    newBlock = Instantiate(SuperHardBlock[0]) as GameObject;
                    SuperHardBlock.RemoveAt(0);
                }

                blocksInScene.Add(newBlock);
                newBlock.transform.position = new Vector3(0, 0, ZVal);

                block = newBlock.GetComponent<Block>();
                block.Init();
                block.playerCharacter = playerCharacter;
                block.manager = this;

                if (!Globals.IsGameInMultiplayerMode) {
                    block.GenerateCoin();
                } else {
                    block.ObstaclesFourLane();
                }
                break;
        }
    }

    /// <summary>
    /// Resets the placement state and lays two Beginner blocks at z 44 and 67. It skips Init and
    /// coin generation for them and needs at least two prefabs in BeginnerBlock. blockNo ends at 1,
    /// so the pair counts as one block of group 1.
    /// </summary>
    void SpawnInitialBlocks() {
        ZVal = 44f;
        blockIndex = 0;
        blockGroup = 1;
        blockNo = 0;

        // Takes the head of the pool rather than a random entry; because the pool is always in
        // catalog order here, the opening blocks are Beginner0 and Beginner1.
        GameObject go = Instantiate(BeginnerBlock[0]) as GameObject;
        go.transform.position = new Vector3(0, 0, ZVal);
        Block block = go.GetComponent<Block>();
        block.playerCharacter = playerCharacter;
        block.manager = this;
        blocksInScene.Add(go);
        BeginnerBlock.RemoveAt(0);
        blockIndex++;

        go = Instantiate(BeginnerBlock[0]) as GameObject;
        ZVal += BlockSize;
        go.transform.position = new Vector3(0, 0, ZVal);
        block = go.GetComponent<Block>();
        block.playerCharacter = playerCharacter;
        block.manager = this;
        blocksInScene.Add(go);
        BeginnerBlock.RemoveAt(0);
        blockIndex++;

        blockNo++;
    }

    /// <summary>
    /// blockNO indexes the catalog for the block's BlockType and must be within it, or the indexing
    /// throws. A type not listed is only removed from blocksInScene.
    /// </summary>
    public void AddIntoPool(Block b, int blockNO, GameObject blockGO) {
        blocksInScene.Remove(blockGO);

        switch (b.BlockType) {
            case eBlockType.Beginner:
                BeginnerBlock.Add(BeginnerBlockAll[blockNO]);
                break;
            case eBlockType.Easy:
                EasyBlock.Add(EasyBlockAll[blockNO]);
                break;
            case eBlockType.Medium:
                MediumBlock.Add(MediumBlockAll[blockNO]);
                break;
            case eBlockType.Hard:
                HardBlock.Add(HardBlockAll[blockNO]);
                break;
            case eBlockType.SuperHard:
                SuperHardBlock.Add(SuperHardBlockAll[blockNO]);
                break;
        }
    }

    /// <summary>
    /// The clear must come first: SpawnInitialBlocks removes prefabs from a full BeginnerBlock
    /// pool.
    /// </summary>
    public void Reset() {
        ResetAllBlockPositions();
        SpawnInitialBlocks();
    }

    /// <summary>
    /// Destroys each placed instance through its Block. Then it rebuilds every pool as a full copy
    /// of its catalog in catalog order, so draws by index 0 restart from the first prefab of each
    /// tier.
    /// </summary>
    void ResetAllBlockPositions() {
        for (int i = 0; i < blocksInScene.Count; i++) {
            blocksInScene[i].GetComponent<Block>().DestroyMe();
        }
        blocksInScene.Clear();

        BeginnerBlock.Clear();
        EasyBlock.Clear();
        MediumBlock.Clear();
        HardBlock.Clear();
        SuperHardBlock.Clear();

        for (int i = 0; i < BeginnerBlockAll.Count; i++) {
            BeginnerBlock.Add(BeginnerBlockAll[i]);
        }
        for (int i = 0; i < EasyBlockAll.Count; i++) {
            EasyBlock.Add(EasyBlockAll[i]);
        }
        for (int i = 0; i < MediumBlockAll.Count; i++) {
            MediumBlock.Add(MediumBlockAll[i]);
        }
        for (int i = 0; i < HardBlockAll.Count; i++) {
            HardBlock.Add(HardBlockAll[i]);
        }
        for (int i = 0; i < SuperHardBlockAll.Count; i++) {
            SuperHardBlock.Add(SuperHardBlockAll[i]);
        }
    }
}
