/*
 * Builds and runs a vertical stack of levels, each made of a left and a right platform block from
 * one prefab and kept as a Level in myLst_Level. Init loads the prefabs and textures, records the
 * root and builds from level 0. Reset tears the stack down, and InitStage rebuilds it from a given
 * start level. GenBlock appends ten levels at a time, choosing for each level the usable sides,
 * the texture type, the timer and any obstacle. Each public method that looks a level up by number
 * uses index level - 1 - myStartLevel, so myStartLevel must match the level the stack was built
 * from.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageManager {
    private bool myInitFlag;

    /// <summary>
    /// Levels below mySafeLevel + 4 are built with timer -1 and texture column 3. InitStage sets
    /// mySafeLevel to the start level, so a stack built from 0 has safe levels 1 to 3.
    /// </summary>
    public int mySafeLevel { get; set; }
    
    /// <summary>
    /// Level number a generated one-sided level must exceed before a random obstacle is placed on
    /// it; it is raised as obstacles are placed.
    /// </summary>
    private int myNextObsLevel = 0;
    /// <summary>
    /// Level number just below the first entry of myLst_Level. Example: with a stack built from 30,
    /// level 31 is index 0.
    /// </summary>
    private int myStartLevel = 0;
    /// <summary>
    /// Side for each position in a ten-level batch, used in tutorial mode for levels up to 10: 0
    /// both, -1 left only, 1 right only.
    /// </summary>
    private int[] myLst_TutorialDir = { 0, 0, 0, 0, -1, 1, -1, 1, 0, 1 };
    private List<Level> myLst_Level = new List<Level>();
    private GameObject myRootObj;
    /// <summary>
    /// Set in Init rather than in a constructor, so getInstance returns null until Init has run.
    /// </summary>
    private static StageManager _instance = null;

    private int NUM_BLOCK_STAGE = 10;
    private int NUM_INIT_LEVEL = 5;
    /// <summary>
    /// The gap after a placed obstacle is drawn from NUM_OBS - obsMaxType - 2 to NUM_OBS -
    /// obsMaxType - 1, and InitStage draws from 5 to NUM_OBS - 1.
    /// </summary>
    private int NUM_OBS = 8;

    private GameObject myObj_BlockRes;

    /// <summary>
    /// Row is block type 0 or 1 and column is a variant. GenBlock uses column 1 for normal blocks,
    /// 3 for safe levels and 0 under a type-2 obstacle; ChangeSafeBlock uses column 2.
    /// </summary>
    private Sprite[,] myLst_Tex = new Sprite[2,5];
    public static StageManager getInstance()
    {
        return _instance;
    }
    public void Init(GameObject rootObj)
    {
        // Repeat calls return, so the stack is built only once here; rebuilding goes through
        // Reset.
        if (myInitFlag)
        {
            return;
        }

        this.LoadRes();

        _instance = this;
        myRootObj = rootObj;
        myStartLevel = 0;
        InitStage(myStartLevel);
        myInitFlag = true;
    }

    void LoadRes()
    {
        ResManager.getInstance().LoadRes("Prefab/Block");
        ResManager.getInstance().LoadRes("Prefab/Block2");
        ResManager.getInstance().LoadRes("Prefab/Flower");
        ResManager.getInstance().LoadRes("Prefab/DefendBlock");
        ResManager.getInstance().LoadRes("Prefab/DefendBlock_Lv2");
        ResManager.getInstance().LoadRes("Prefab/FireBallTrigger");
        ResManager.getInstance().LoadRes("Prefab/Rock");
        ResManager.getInstance().LoadRes("Prefab/Eff_Die");
        ResManager.getInstance().LoadRes("Prefab/Explode");
        for (int i = 0; i < 2; i++) 
        {
            for (int j = 1; j <= 5; j++) 
            {
                // Row i, column j - 1 gets image/platform/platform_{i+1}_{j}; for example,
                // myLst_Tex[1,0] loads platform_2_1.
                myLst_Tex[i, j - 1] = Resources.Load("image/platform/platform_" + (i + 1) + "_" + j, typeof(Sprite)) as Sprite;
            }
        }
        ResManager.getInstance().LoadRes("Prefab/platform/platform");
    }

    /// <summary>
    /// InitStage does not clear myLst_Level. Init calls it on an empty list, and Reset clears the
    /// list before calling it.
    /// </summary>
    public void InitStage(int level) {
        mySafeLevel = level;
        myStartLevel = level;

        if (level == 0) {
            // Random.Range with ints excludes the upper bound, so this draws 5 to 7. Starting at
            // 0, the first obstacle threshold is 10 to 12; starting at level 30, it is 35 to 37.
            myNextObsLevel = NUM_INIT_LEVEL + Random.Range(5, NUM_OBS);
        }
        else
        {
            myNextObsLevel = Random.Range(5, NUM_OBS) + level;
        }
        GenBlock();
    }

    /// <summary>
    /// 맵을 생성해주는 기능 
    /// </summary>
    public void GenBlock()
    {
        // Highest level number already built; the new levels are numbered tempPreviousLevel + 1
        // through tempPreviousLevel + 10.
        int tempPreviousLevel = myLst_Level.Count + myStartLevel;

        int Difflevel = 0;
        // Picks the highest tier index whose LIST_DIFF_LEVEL threshold is at or below the first
        // new level, or 0 if none is. It is chosen once, so the whole batch shares one time step.
        for (int i = ConstentRes.LIST_DIFF_LEVEL.Length - 1; i >= 0; i--) {
            if (tempPreviousLevel + 1 >= ConstentRes.LIST_DIFF_LEVEL[i]) {
                Difflevel = i;
                break;
            }
        }

        for (int i = 0; i < NUM_BLOCK_STAGE; i++)
        {
            int dir = 0;
            // Chance in percent that both sides are usable.
            int rightPr = 20;

            int genLevel = tempPreviousLevel + i + 1;
            // Here the chance is (LEVEL_CHANGE - cLevel) / LEVEL_CHANGE * 90 + 10 in float math,
            // which gives 100 when genLevel equals LEVEL_CHANGE and 10 when genLevel equals twice
            // LEVEL_CHANGE.
            if (genLevel >= ConstentRes.LEVEL_2 && genLevel < ConstentRes.LEVEL_3) {
                float cLevel = genLevel - ConstentRes.LEVEL_CHANGE;
                rightPr = (int)(( ConstentRes.LEVEL_CHANGE - cLevel) / ConstentRes.LEVEL_CHANGE * 90.0f + 10.0f);
            }

            if (Game.getInstance().myIsTutorialMode && genLevel <= 10) {
                dir = myLst_TutorialDir[i];
            }
            else {
                // With rightPr 20, num 0 to 19 gives both sides, 20 to 59 gives left only and 60
                // to 99 gives right only.
                int num = Random.Range(0, 100);

                // dir 0 if num < rightPr; the rest is split evenly between left only and right only.
                if (num < rightPr) {
                    dir = 0;
                }
                else if (num < rightPr + (100 - rightPr) / 2) {
                    dir = -1;
                }
                else {
                    dir = 1;
                }
            }

            // Up to LEVEL_2 the type is 0 and up to LEVEL_3 it is 1; above that each type comes up
            // half the time, since randomNum is 0 or 1.
            int type = 0;
            if (genLevel <= ConstentRes.LEVEL_2) {
            }
            else if (genLevel <= ConstentRes.LEVEL_3) {
                type = 1;
            }
            else {
                int randomNum = Random.Range(0, 2);
                if (randomNum != 1) {
                    type = 1;
                }
            }

            myObj_BlockRes = ResManager.getInstance().getRef("Prefab/platform/platform");
            GameObject obj = Object.Instantiate<GameObject>(myObj_BlockRes);
            
            Block objBlock = obj.GetComponent<Block>();
            
            obj.transform.parent = myRootObj.transform;
            // The right block sits 200 units right of center and is mirrored by the negative x
            // scale. Level n gets y = (n - 2) * 240 + 180 + BASE_TOWER_HEIGHT, so level 1 lies 60
            // below BASE_TOWER_HEIGHT.
            obj.transform.localPosition = new Vector3(Util.myReferenceWidth / 2.0f + 200.0f, (tempPreviousLevel + i) * 240.0f + 180.0f + ConstentRes.BASE_TOWER_HEIGHT - 240.0f, -0.1f);
            obj.transform.localScale = new Vector3(-1, 1, 1);
            
            // 왼쪽
            GameObject obj2 = Object.Instantiate<GameObject>(myObj_BlockRes);
            Block obj2Block = obj2.GetComponent<Block>();
            obj2.transform.parent = myRootObj.transform;
            obj2.transform.localPosition = new Vector3(Util.myReferenceWidth / 2.0f + -200.0f, (tempPreviousLevel + i) * 240.0f + 180.0f + ConstentRes.BASE_TOWER_HEIGHT - 240.0f, -0.1f);
            obj2.transform.localScale = new Vector3(1, 1, 1);

            // Both blocks start inactive; the side logic below activates only the usable ones.
            objBlock.Init();
            objBlock.setBlockActive(false);
            objBlock.setType(type, myLst_Tex[type, 1]);

            obj2Block.Init();
            obj2Block.setBlockActive(false);
            obj2Block.setType(type, myLst_Tex[type, 1]);

            objBlock.myLevel = obj2Block.myLevel = tempPreviousLevel + i + 1;

            Level level = new Level(obj2, obj);
            level.myDir = dir;
            myLst_Level.Add(level);

            // The time is the tier step plus the global time level. It is replaced by -1, the
            // value ChangeSafeLevel also uses, for the first levels above mySafeLevel, in cheat
            // mode and in tutorial mode. level.myDir is already stored at this point, so the -2
            // only steers the branches below, where it acts like 0.
            float time = ConstentRes.LIST_TIME_STEP[Difflevel] + Game.getInstance().myTimeLevel * ConstentRes.LEVEL_TIME_EACH;
            if (obj2Block.myLevel < mySafeLevel + 4) {
                time = -1;
                obj2Block.setType(type, myLst_Tex[type, 3]);
                objBlock.setType(type, myLst_Tex[type, 3]);
                if (dir == 0) {
                    dir = -2;
                }
            }

            if (ConstentRes.CHEAT_LEVEL || Game.getInstance().myIsTutorialMode) {
                time = -1.0f;
            }

            //튜토리얼 로직
            if (Game.getInstance().myIsTutorialMode && genLevel <= 10) {
                if (dir == -1) {
                    obj2Block.setBlockActive(true);
                    obj2Block.setTimer(time);
                }
                else if (dir == 1) {
                    objBlock.setBlockActive(true);
                    objBlock.setTimer(time);
                }
                else {
                    obj2Block.setBlockActive(true);
                    obj2Block.setTimer(time);
                    objBlock.setBlockActive(true);
                    objBlock.setTimer(time);
                }

                // Batch positions 3, 6 and 8 (levels 4, 7 and 9) get fixed obstacles: type 2 on
                // the right with texture column 0, type 3 on the left, and type 1 on the right.
                if (i == 3) {
                    objBlock.GenObstacle(2);
                    objBlock.setType(type, myLst_Tex[type, 0]);
                }
                else if (i == 6) {
                    obj2Block.GenObstacle(3);
                }
                else if (i == 8) {
                    objBlock.GenObstacle(1);
                }
                // Pinning the threshold to 13 makes random obstacles start above the tutorial
                // levels.
                myNextObsLevel = 13;
            }
            else {
                // Drawn for every level but read only by the two-sided branch, where a value above
                // 20 (79 of 100 draws) allows an obstacle.
                int tutorialNum = Random.Range(0, 100);
                if (dir == -1) {
                    obj2Block.setBlockActive(true);
                    obj2Block.setTimer(time);

                    // From just above LEVEL_2 through LEVEL_3, the unused side is also shown,
                    // carrying a type-2 obstacle; no timer is set on it here.
                    if (obj2Block.myLevel > ConstentRes.LEVEL_2 && obj2Block.myLevel <= ConstentRes.LEVEL_3) {
                        objBlock.setBlockActive(true);
                        objBlock.GenObstacle(2);
                        objBlock.setType(type, myLst_Tex[type, 0]);
                    }

                    int obsMaxType = 0;
                    if (Chararacter.getInstance() != null ){
                      // obsMaxType follows the character's current level, not the level being
                      // built: (level % LEVEL_CHANGE) / OBS_LEVEL + 1, capped at 3, or 0 before a
                      // character exists.
                      obsMaxType = Chararacter.getInstance().getMyLevel() % ConstentRes.LEVEL_CHANGE / ConstentRes.OBS_LEVEL + 1;
                    }

                    if (obsMaxType > 3) {
                        obsMaxType = 3;
                    }

                    // num is drawn from 2 to obsMaxType + 2, and a 2 becomes 3. With obsMaxType 0
                    // it is always 3; with 3 it is 3, 3, 4 or 5 with equal odds. Above LEVEL_3 a 4
                    // also becomes 3.
                    int num = Random.Range(0, obsMaxType+1) + 2;
                    if (num == 2) {
                        num = 3;
                    }

                    if(obj2Block.myLevel > ConstentRes.LEVEL_3 && num == 4) {
                        num = 3;
                    }

                    // The threshold moves up from its old value, not from this level, by dist - 2
                    // or dist - 1: obsMaxType 3 gives 3 or 4, and 0 gives 6 or 7. If the threshold
                    // lags behind, the following one-sided levels can each get an obstacle until
                    // it passes them.
                    if (obj2Block.myLevel > myNextObsLevel) {
                        obj2Block.GenObstacle(num);
                        if (num == 2) {
                            obj2Block.setType(type, myLst_Tex[type, 0]);
                        }

                        
                        int dist = NUM_OBS - obsMaxType;
                        myNextObsLevel += Random.Range(dist - 2, dist);
                    }
                }
                else if (dir == 1) {
                    // Same as the left-only case with the sides swapped.
                    objBlock.setBlockActive(true);
                    objBlock.setTimer(time);

                    if (objBlock.myLevel > ConstentRes.LEVEL_2 && objBlock.myLevel <= ConstentRes.LEVEL_3)
                    {
                        obj2Block.setBlockActive(true);
                        obj2Block.GenObstacle(2);
                        obj2Block.setType(type, myLst_Tex[type, 0]);
                    }

                    int obsMaxType = 0;
                    if (Chararacter.getInstance() != null) {
                      obsMaxType = Chararacter.getInstance().getMyLevel() % ConstentRes.LEVEL_CHANGE / ConstentRes.OBS_LEVEL + 1;
                    }

                    if (obsMaxType > 3) {
                        obsMaxType = 3;
                    }

                    int num = Random.Range(0, obsMaxType+1) + 2;
                    if (num == 2) {
                        num = 3;
                    }

                    if (objBlock.myLevel > ConstentRes.LEVEL_3 && num == 4) {
                        num = 3;
                    }

                    if (objBlock.myLevel > myNextObsLevel) {
                        objBlock.GenObstacle(num);
                        if (num == 2) {
                            objBlock.setType(type, myLst_Tex[type, 0]);
                        }

                        
                        int dist = NUM_OBS - obsMaxType;
                        myNextObsLevel += Random.Range(dist - 2, dist);
                    }
                }
                else {
                    
                    objBlock.setBlockActive(true);
                    obj2Block.setBlockActive(true);

                    objBlock.setTimer(time);
                    obj2Block.setTimer(time);

                    // Obstacles on two-sided levels skip the myNextObsLevel check and appear only
                    // above level 20. The type is 1 or 2, forced to 1 between LEVEL_2 and LEVEL_3;
                    // outside that range the threshold is pushed up 3 to 5 levels. An offset1
                    // below 50 puts the obstacle on the left, anything else on the right.
                    if (tutorialNum > 20 && objBlock.myLevel > 20) {
                        int offset1 = Random.Range(0, 100);
                        int type1 = Random.Range(1, 3);
                        if (genLevel >= ConstentRes.LEVEL_2 && genLevel < ConstentRes.LEVEL_3)
                        {
                            type1 = 1;
                        }
                        else
                        {
                            myNextObsLevel += Random.Range(3, 6);
                        }

                        if (offset1 < 50) {
                            obj2Block.GenObstacle(type1);
                            if (type1 == 2) {
                                obj2Block.setType(type, myLst_Tex[type, 0]);
                            }
                        }
                        else {
                            objBlock.GenObstacle(type1);
                            if (type1 == 2) {
                                objBlock.setType(type, myLst_Tex[type, 0]);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 장애물을 만든다.
    /// </summary>
    /// <param name="level">레벨</param>
    /// <param name="typeObs">장애물의 종류</param>
    void GenObsWithLevel(int level, int typeObs) {
        // typeObs 1 is a flower, 2 a defend block with 1 hit point, 4 a defend block with 2, and 5
        // a fire-ball trigger; any other value gives a 1-point defend block. Type 3 makes no
        // object and instead gives a block a short timer and a red color.
        GameObject obs = null;
        Level Levelinfo = myLst_Level[level - 1];
        int dir = Levelinfo.myDir;
        GameObject leftBlock = Levelinfo.myLeftBlock;
        GameObject rightBlock = Levelinfo.myRightBlock;
        Block leftBlockClass = leftBlock.GetComponent<Block>();
        Block rightBlockClass = rightBlock.GetComponent<Block>();

        switch (typeObs) {
            case 1:
                obs = Object.Instantiate(Resources.Load("Prefab/Flower")) as GameObject;
                break;
            case 2:
                obs = Object.Instantiate(Resources.Load("Prefab/DefendBlock")) as GameObject;
                DefendBlock defendBlock = obs.GetComponent<DefendBlock>();
                defendBlock.setMaxHp(1);
                break;
            case 3:
                obs = null;
                break;
            case 4:
                obs = Object.Instantiate(Resources.Load("Prefab/DefendBlock")) as GameObject;
                DefendBlock defendBlock2 = obs.GetComponent<DefendBlock>();
                defendBlock2.setMaxHp(2);
                break;
            case 5:
                obs = Object.Instantiate(Resources.Load("Prefab/FireBallTrigger")) as GameObject;
                break;
            default:
                obs = Object.Instantiate(Resources.Load("Prefab/DefendBlock")) as GameObject;
                DefendBlock defend = obs.GetComponent<DefendBlock>();
                defend.setMaxHp(1);
                break;
        }
        
        if (obs != null) {
            Block owner;
            // A one-sided level gets the object on its usable side; two-sided levels and type 2
            // pick either side with equal odds.
            if (dir == -1 && typeObs != 2) {
                obs.transform.parent = leftBlock.transform;
                owner = leftBlock.GetComponent<Block>();
            }
            else if (dir == 1 && typeObs != 2) {
                obs.transform.parent = rightBlock.transform;
                owner = rightBlock.GetComponent<Block>();
            }
            else {
                int num = Random.Range(0, 2);
                if (num % 2 == 0) {
                    obs.transform.parent = rightBlock.transform;
                    owner = rightBlock.GetComponent<Block>();
                }
                else {
                    obs.transform.parent = leftBlock.transform;
                    owner = leftBlock.GetComponent<Block>();
                }
            }

            // The object sits 120 units above the block's origin, and a defend block is told which
            // Block owns it.
            obs.transform.localPosition = new Vector3(0, 120, 0);
            obs.transform.localScale = new Vector3(1, 1, 1);
            DefendBlock defendblock = obs.GetComponent<DefendBlock>();
            if (defendblock != null) {
                defendblock.SetParentBlock(owner);
            }
        }
        else {
            // Random.Range(5, 11) gives 5 to 10, so after dividing by 10 the timer is 0.5 to 1.0.
            float tempTime = Random.Range(5, 11);
            tempTime /= 10.0f;
            if (dir == -1)
            {
                leftBlockClass.setTimer(tempTime);
                leftBlockClass.SetColor(Color.red);
            }
            else if (dir == 1)
            {
                rightBlockClass.setTimer(tempTime);
                rightBlockClass.SetColor(Color.red);
            }
            else
            {
                int num = Random.Range(0, 2);
                if (num % 2 == 0)
                {
                    rightBlockClass.setTimer(tempTime);
                    rightBlockClass.SetColor(Color.red);
                }
                else
                {
                    leftBlockClass.setTimer(tempTime);
                    leftBlockClass.SetColor(Color.red);
                }
            }
        }
    }

    /// <summary>
    /// 방어블록이 맞으면 데미지를 주는 기능
    /// </summary>
    /// <param name="level"></param>
    /// <param name="dir"></param>
    /// <param name="dmg"></param>
    public void HitDefendBlock(int level, int dir, int dmg) {
        // Level 0 is the ground below the stack and has no blocks; a dir other than -1 or 1 does
        // nothing.
        if (level == 0) {
            return;
        }

        if (dir == -1) {
            myLst_Level[level - 1 - myStartLevel].myLeftBlockClass.HitDefendBlock(dmg);
        }
        else if (dir == 1) {
            myLst_Level[level - 1 - myStartLevel].myRightBlockClass.HitDefendBlock(dmg);
        }
    }

    /// <summary>
    /// 현재 밟을 수 있는가
    /// </summary>
    /// <param name="level"></param>
    /// <param name="dir"></param>
    /// <returns></returns>
    public bool CheckisAbleToStepWithLevel(int level, int dir) {
        // Level 0 reports true for any dir; on a built level, a dir other than -1 or 1 reports
        // false.
        if (level == 0) {
            return true;
        }

        if (dir == -1) {
            return myLst_Level[level - 1 - myStartLevel].isLeftStepON();
        }
        else if(dir == 1) {
            return myLst_Level[level - 1 - myStartLevel].isRightStepON();
        }

        return false;
    }

    /// <summary>
    /// 블록의 현재 상태를 알려주는 기능
    /// </summary>
    /// <param name="level"></param>
    /// <param name="dir"></param>
    /// <returns></returns>
    public int getBlockStatus(int level, int dir) {
        // Below the first built level (a boosted start) there is no platform to land on.
        if (level - 1 - myStartLevel < 0) return ConstentRes.STATUS_FALL;

        if (dir == -1)
        {
            return myLst_Level[level - 1 - myStartLevel].myLeftBlockClass.getStatus();
        }
        else if (dir == 1)
        {
            return myLst_Level[level - 1 - myStartLevel].myRightBlockClass.getStatus();
        }

        // A dir other than -1 or 1 reports STATUS_SAFE.
        return ConstentRes.STATUS_SAFE;
    }

    /// <summary>
    /// 해당 블록의 장애물을 때린다.
    /// </summary>
    /// <param name="level"></param>
    /// <param name="dir"></param>
    public void AttackObstacle(int level, int dir) {
        // Any dir other than -1 goes to the right block, and nothing is hit while that block's
        // GameObject is inactive.
        Level ContainLevel = myLst_Level[level - 1 - myStartLevel];
        if (dir == -1)
        {
            if (ContainLevel.myLeftBlock.activeSelf) {
                ContainLevel.myLeftBlockClass.HitObstacle();
            }
        }
        else
        {
            if (ContainLevel.myRightBlock.activeSelf) {
                ContainLevel.myRightBlockClass.HitObstacle();
            }
        }
    }

    /// <summary>
    /// 현재 생성된 레벨을 알려주는 기능
    /// </summary>
    /// <returns>현재 생성된 레벨</returns>
    public int getNumLevel() {
        // Returns the highest level number built so far, not the count of stored levels.
        return myLst_Level.Count + myStartLevel;
    }

    /// <summary>
    /// 초기 상태로 맵을 리셋한다.
    /// </summary>
    public void Reset(int level) {
        // Each level's blocks are torn down before the list is cleared; the new start level then
        // shifts every index.
        foreach (Level curLevel in myLst_Level) {
            curLevel.Destory();
        }
        myLst_Level.Clear();
        InitStage(level);
    }

    public GameObject getLevelBlock(int level, int dir) {
        int index = level - 1 - myStartLevel;
        // Past the top this returns null. Below the first built level it clamps to index 0, so
        // with a start of 30, level 25 returns level 31's block. dir 0 returns null.
        if (index >= myLst_Level.Count) {
            return null;
        }
        else if (index < 0) {
            index = 0;
        }

        if (dir == -1)
        {
            return myLst_Level[index].myLeftBlock;
        }
        else if (dir == 1)
        {
            return myLst_Level[index].myRightBlock;
        }

        return null;
    }

    /// <summary>
    /// 장애물이 이미 만들어져 또는 보여지고 있는것을 제외한 비활성화 오브젝트를 등장시키는 기능
    /// </summary>
    /// <param name="level"></param>
    /// <param name="dir"></param>
    public void ActivateObs(int level, int dir) {
        if (dir == -1)
        {
            // dir 0 activates obstacles on both sides.
            myLst_Level[level - 1 - myStartLevel].myLeftBlockClass.ActivateObs(-1);
        }
        else if (dir == 1)
        {
            myLst_Level[level - 1 - myStartLevel].myRightBlockClass.ActivateObs(1);
        }
        else 
        {
            myLst_Level[level - 1 - myStartLevel].myLeftBlockClass.ActivateObs(-1);
            myLst_Level[level - 1 - myStartLevel].myRightBlockClass.ActivateObs(1);
        }
    }

    /// <summary>
    /// 방향에 있는 장애물 클래스를 가져오는 기능
    /// </summary>
    /// <param name="level"></param>
    /// <param name="dir"></param>
    /// <returns></returns>
    public Obstacle getObsClass(int level, int dir)
    {
        // Returns null for any dir other than -1 or 1.
        if (dir == -1)
        {
            return myLst_Level[level - 1 - myStartLevel].myLeftBlockClass.myObstacleClass;
        }
        else if (dir == 1)
        {
            return myLst_Level[level - 1 - myStartLevel].myRightBlockClass.myObstacleClass;
        }

        return null;
    }

    /// <summary>
    /// 현재 존재하는 블록중 임의의 블록을 안전지대로 만드는기능
    /// </summary>
    /// <param name="level"></param>
    public void ChangeSafeBlock(int level) {
        // The chosen block gets timer 4.0 and texture column 2, and loses its obstacle.
        Block block = myLst_Level[level - 1 - myStartLevel].getRandomBlock();
        block.setTimer(4.0f);
        block.setType(block.getType(), myLst_Tex[block.getType(), 2]);
        block.RemoveObstacle();
    }

    /// <summary>
    /// 튜토리얼 해제
    /// </summary>
    public void OffTutorial() {
        // The tier is chosen by the level number of list index i. Blocks with obstacle type
        // 2 keep their timer.
        for (int i = myLst_Level.Count - 1; i >= 0; i--)
        {
            int Difflevel = 0;
            for (int j = ConstentRes.LIST_DIFF_LEVEL.Length-1; j >=0; j--)
            {
                if (i + 1 + myStartLevel >= ConstentRes.LIST_DIFF_LEVEL[j])
                {
                    Difflevel = j;
                    break;
                }
            }

            Block leftBlock = myLst_Level[i].myLeftBlockClass;
            Block rightBlock = myLst_Level[i].myRightBlockClass;

            // Every built level gets its tier time again, including the lowest levels that
            // GenBlock gave -1. Here the tier is picked per level, not once per batch as in
            // GenBlock.
            float tutorialTime = ConstentRes.LIST_TIME_STEP[Difflevel] + Game.getInstance().myTimeLevel * ConstentRes.LEVEL_TIME_EACH;
            if (leftBlock.getObsType() != 2)
            {
                leftBlock.setTimer(tutorialTime);
            }

            if (rightBlock.getObsType() != 2)
            {
                rightBlock.setTimer(tutorialTime);
            }
        }
    }

    public void ReturnToNormalLevel(int level) {
        // Levels below the first built one are ignored.
        if (level - 1 - myStartLevel < 0) return;
        
        Block leftBlock = myLst_Level[level - 1 - myStartLevel].myLeftBlockClass;
        Block rightBlock = myLst_Level[level - 1 - myStartLevel].myRightBlockClass;
        int Difflevel = 0;
        for (int j = ConstentRes.LIST_DIFF_LEVEL.Length-1; j >= 0; j--) {
            // The tier comes from this level number itself.
            if (level >= ConstentRes.LIST_DIFF_LEVEL[j]) {
                Difflevel = j;
                break;
            }
        }

        // Both blocks get the normal time (or -1 in cheat or tutorial mode), texture column 1 and
        // no obstacle.
        float time = ConstentRes.LIST_TIME_STEP[Difflevel] + Game.getInstance().myTimeLevel * ConstentRes.LEVEL_TIME_EACH;
        if (ConstentRes.CHEAT_LEVEL || Game.getInstance().myIsTutorialMode) {
            time = -1.0f;
        }

        leftBlock.setTimer(time);
        leftBlock.setType(leftBlock.getType(), myLst_Tex[leftBlock.getType(), 1]);
        leftBlock.RemoveObstacle();

        rightBlock.setTimer(time);
        rightBlock.setType(rightBlock.getType(), myLst_Tex[rightBlock.getType(), 1]);
        rightBlock.RemoveObstacle();
    }

    /// <summary>
    /// 방향에 관게없이 이레벨에 해당하는 블록을 안전지대로 만드는 기능
    /// </summary>
    /// <param name="level"></param>
    public void ChangeSafeLevel(int level) {
        // Both blocks are shown with texture column 3, no obstacle and timer -1, like the safe
        // levels GenBlock builds; the left block takes the right block's type.
        Block block1 = myLst_Level[level - 1 - myStartLevel].myLeftBlockClass;
        Block block2 = myLst_Level[level - 1 - myStartLevel].myRightBlockClass;
        block1.setBlockActive(true);
        block1.setType(block2.getType(), myLst_Tex[block2.getType(), 3]);
        block1.RemoveObstacle();
        block1.setTimer(-1.0f);

        block2.setBlockActive(true);
        block2.setType(block2.getType(), myLst_Tex[block2.getType(), 3]);
        block2.RemoveObstacle();
        block2.setTimer(-1.0f);
    }

    /// <summary>
    /// 해당 블록의 장애물을 무형적으로 파괴한다.
    /// </summary>
    /// <param name="level"></param>
    /// <param name="dir"></param>
    public void DestoryObs(int level, int dir) {
        // dir must be -1 or 1 and the level must be built, since getLevelBlock returns null
        // otherwise.
        GameObject block = getLevelBlock(level, dir);
        Block blockClass = block.GetComponent<Block>();
        blockClass.DestoryObs();
    }

    /// <summary>
    /// 맵의 이동
    /// </summary>
    /// <param name="dt"></param>
    public void Process(float dt) {
        // On the title screen the stack only grows. Once the camera rises above the top level's y
        // minus 960 (10 * 96), one batch is added per call, and no level is processed.
        if (Game.getInstance().myGameStatus == ConstentRes.UI_STATUS_TITLE) {
            if (((Component)(CamControl.getInstance())).gameObject.transform.localPosition.y >
                myLst_Level[myLst_Level.Count - 1].myLeftBlock.transform.localPosition.y - 10 * 96) {
                GenBlock();
            }
            return;
        }

        // During play, levels more than 20 below the character are skipped. With the character on
        // level 50 and a start of 0, indices 30 upward (levels 31 and above) are processed. A
        // Chararacter instance must exist here.
        int endIndex = Chararacter.getInstance().getMyLevel() - 20 - myStartLevel;
        if (endIndex < 0) {
            endIndex = 0;
        }

        for (int i = endIndex; i < myLst_Level.Count; i++) {
            myLst_Level[i].Process(dt);
        }
    }

    /// <summary>
    /// 해당 레벨에 있는 안전 지대를 방향위주로 체크해서 알려주는 기능
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int getSafeDir(int level) {
        Block leftBlock = myLst_Level[level - 1 - myStartLevel].myLeftBlockClass;
        Block rightBlock = myLst_Level[level - 1 - myStartLevel].myRightBlockClass;

        // A safe left side wins, then a safe right side. Failing both, the side opposite a dead or
        // falling block is returned, and 0 when neither case applies.
        if (leftBlock.getStatus() == ConstentRes.STATUS_SAFE) {
            return -1;
        }
        else if (rightBlock.getStatus() == ConstentRes.STATUS_SAFE) {
            return 1;
        }
        else if (leftBlock.getStatus() == ConstentRes.STATUS_DIE ||
            leftBlock.getStatus() == ConstentRes.STATUS_FALL) {
            return 1;
        }
        else if(rightBlock.getStatus() == ConstentRes.STATUS_DIE || 
            rightBlock.getStatus() == ConstentRes.STATUS_FALL) {
            return -1;
        }
        return 0;
    }
}
