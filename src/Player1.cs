/*
 * Drives a player that keeps moving forward. Update turns the button flags into trigger calls on
 * the required GunController1 and into a yaw angle. FixedUpdate moves along the facing, applies
 * the yaw and copies scale onto the spawned body parts. Item pickups fill a gauge in GameUI, and a
 * full gauge raises the level and offers three random items that GetItem turns into stat, gun,
 * minion or invulnerability effects. Disabling the object runs ResetCondition, which restores the
 * Init defaults and destroys every body part.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start finds GunController1 with GetComponent, so the attribute keeps that lookup from returning
/// null.
/// </summary>
[RequireComponent(typeof(GunController1))]

public class Player1 : MonoBehaviour
{
    public float rotationSensitivity = 200f;

    public float currentRotation;
    public float movespeed;
    private GunController1 gunController1;

    /// <summary>
    /// TurnRight sets exactly one of isRight and isLeft, chosen by turn, and TurnLeft clears both.
    /// </summary>
    public bool isRight = false;
    public bool isLeft = false;
    public bool turn = false;

    public Image PlayerHPImg;
    public GameObject ItemBoxObj;
    public bool istrigger = false;

    public Button[] ItemBtns;

    public Sprite[] ItemImgs;

    public int selectitemnum;

    public int[] itemnumbers;
    public Text ItemExplainTxt;

    public float Attack;
    public float Defense;

    public float itemfillamount;

    public float Recoverratio;

    public bool isSupermode = false;
    /// <summary>
    /// Handle to the running SuperModeIE, so a new invulnerability pickup can stop it and restart
    /// the 10 second window.
    /// </summary>
    IEnumerator superModeRoutine;
    public float itemfillamountratio;
    public int bulletspawnstart;
    public int bulletspawnend;
    public float msBetweenShots;
    public float minionShotSpeed;
    public static Player1 instance;
    public float autoshoottime = 0.8f;

    public int level;

    public bool isStart;

    public GameObject SuperEffect;

    public bool isOver;

    public GameObject ParticleEffect;

    public GameObject PlayerPos;

    public float sizeoff;
    public float size;

    public Vector3 TextPos;

    public int gunindex;

    /// <summary>
    /// Spawned segments, ordered from first added to tail; Item_GetMinion appends and
    /// ResetCondition destroys and clears them.
    /// </summary>
    public List<Transform> bodyParts = new List<Transform>();
    private Vector3 currentSize = Vector3.one;

    private Vector3 headV;
    public float growRate = 0.1f;
    public float bodyPartOverTimeFollow = 0.3f;
    /// <summary>
    /// Minions added since the last reset, passed to SizeUp; ResetCondition zeroes it but leaves
    /// currentOrb as it is.
    /// </summary>
    private int orbCounter;
    private int currentOrb;
    public int[] growOnThisOrb;

    public Transform bodyObjects;

    void Awake()
    {
        // Awake runs before OnEnable, so PlayerPos is ready for the position reset there.
        PlayerPos = GameObject.FindGameObjectWithTag("Player1Pos").gameObject;
        instance = this;
    }

    void Start()
    {
        TextPos = ItemExplainTxt.transform.position;
        gunController1 = GetComponent<GunController1>();
        itemnumbers = new int[10]; 
        Init();
    }

    void OnEnable()
    {
        // Runs on every activation, including after a boundary loss disabled the object, and puts
        // the player back at the spawn marker at unit scale.
        transform.localScale = Vector3.one;
        transform.position = PlayerPos.transform.position;
    }

    void OnDisable()
    {
        
        // Disabling restores the Init defaults and removes every body segment, so re-enabling
        // starts from those defaults.
        ResetCondition();
    }

    public void Init()
    {
        currentRotation = -90f;
        gunindex = 0;
        Defense = 0f;
        Attack = 0f;
        level = 0;
        sizeoff = 0.08f;
        size = 0f;
        // GameUI is optional here and only the level label depends on it; the gun equip below
        // still needs GunController1.instance.
        if (FindObjectOfType<GameUI>() != null)
        {
            GameUI.instance.Player1_Leveltxt.text = "LV." + level;
        }
        GunController1.instance.EquipGun(GunController1.instance.allGuns[gunindex]);
        itemfillamountratio = 1f;
        minionShotSpeed = 3f;
        msBetweenShots = 100f;
        Recoverratio = 1f;
        bulletspawnstart = 0;
        bulletspawnend = 1;
        movespeed = 3.5f;
        itemfillamount = 0.2f;
        istrigger = false;
        isRight = false;
        isLeft = false;
        turn = false;
        isSupermode = false;
        isStart = false;
        isOver = false;
    }
    void Update()
    {
        // The trigger state is forwarded every frame, so OnTriggerHold repeats while held and
        // OnTriggerRelease repeats after release.
        if (istrigger == true)
        {
            gunController1.OnTriggerHold();
        }
        else
        {
            gunController1.OnTriggerRelease();
        }
        if (isRight == true)
        {
            // Turning is frame-rate independent: at 200 degrees per second, a 0.02 second frame
            // changes the yaw by 4 degrees.
            currentRotation += rotationSensitivity * Time.deltaTime;
        }
        if (isLeft == true)
        {
            currentRotation -= rotationSensitivity * Time.deltaTime;
        }
    }
    IEnumerator ShakeBodyIE()
    {
        while (true)
        {
            transform.localEulerAngles += Vector3.forward * 50f;
            yield return new WaitForSeconds(0.3f);
            transform.localEulerAngles += Vector3.forward * -50f;
            yield return new WaitForSeconds(0.3f);
        }
    }

    public void TriggerHoldBtn()
    {
        istrigger = true;

    }
    public void TriggerReleaseBtn()
    {
        istrigger = false;
    }

    /// <summary>
    /// Starts continuous turning in the direction chosen by turn: true raises currentRotation and
    /// false lowers it.
    /// </summary>
    public void TurnRight()
    {
        if (turn == true)
        {
            isRight = true;
            isLeft = false;
        }
        else
        {
            isRight = false;
            isLeft = true;
        }
    }
    public void TurnLeft()
    {
        if (turn == true)
        {
            turn = false;
        }
        else
        {
            turn = true;
        }
        isRight = false;
        isLeft = false;
    }
    public void ShootBtn()
    {
        gunController1.OnTriggerHold();
    }
    IEnumerator AutoShootIE()
    {
        while (true)
        {
            yield return new WaitForSeconds(autoshoottime);
            gunController1.OnTriggerHold();

        }
    }

    void ApplyingStuffForBody()
    {
        foreach (Transform bodyPart in bodyParts)
        {
            // Segments copy the head's scale, so growth from Item_Size carries down the whole
            // body.
            bodyPart.localScale = transform.localScale;
            bodyPart.GetComponent<SnakeBody1>().overTime = bodyPartOverTimeFollow;
        }
    }

    void FixedUpdate()
    {
        if (!isOver)
        {
            MoveForward();
            Rotation();
            ApplyingStuffForBody();
        }

    }

    void MoveForward()
    {
        // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step, so a movespeed of 3.5
        // covers 3.5 units per second.
        transform.position += transform.forward * movespeed * Time.deltaTime;
    }

    void Rotation()
    {
        transform.rotation = Quaternion.Euler(
            new Vector3(transform.rotation.x, currentRotation, transform.rotation.z));
    }

    /// <summary>
    /// Lowers the HP bar fill and does nothing while isSupermode is set. When an object tagged
    /// Player exists, its Attack scales the damage before Defense is subtracted: damage 0.3 with
    /// Attack 0.1 and Defense 0.1 gives 0.3 × 1.1 − 0.1 = 0.23. A result of zero or less still
    /// removes a fixed 0.1.
    /// </summary>
    public void Damage(float damage)
    {
        if (!isSupermode)
        {
            if (GameObject.FindGameObjectWithTag("Player") != null)
            {
                if (damage * (1f + Player.instance.Attack) - Defense <= 0f)
                {
                    PlayerHPImg.fillAmount -= 0.1f;
                }
                else
                {
                    PlayerHPImg.fillAmount -= damage * (1f + Player.instance.Attack) - Defense;
                }


            }
            else
            {

                // Without that object, the raw damage minus Defense is used, with the same 0.1
                // floor.
                if (damage - Defense <= 0f)
                {
                    PlayerHPImg.fillAmount -= 0.1f;
                }
                else
                {
                    PlayerHPImg.fillAmount -= damage - Defense;
                }


            }
        }
    }
    /// <summary>
    /// Each of the three item buttons records its slot, hides the item box and applies that slot's
    /// item.
    /// </summary>
    public void SelectItem_1()
    {
        selectitemnum = 0;
        ItemBoxObj.SetActive(false);
        GetItem();
    }
    public void SelectItem_2()
    {
        selectitemnum = 1;
        ItemBoxObj.SetActive(false);
        GetItem();
    }
    public void SelectItem_3()
    {
        selectitemnum = 2;
        ItemBoxObj.SetActive(false);
        GetItem();
    }
    /// <summary>
    /// Maps the item id that SetItem stored in the chosen slot to its effect. Ids 2, 5, 8, 11 and
    /// 14 equip guns 2, 3, 5, 1 and 4, so allGuns needs at least six entries. Ids outside 0 to 16
    /// do nothing.
    /// </summary>
    public void GetItem()
    {
        if (itemnumbers[selectitemnum] == 0)
        {
            Item_SpeedUp();
        }
        else if (itemnumbers[selectitemnum] == 1)
        {
            Item_AttackUp();
        }
        else if (itemnumbers[selectitemnum] == 2)
        {
            gunindex = 2;
            StartCoroutine(ShowGameMessageIE("Player2 Get ShotGun"));
            GunController1.instance.EquipGun(GunController1.instance.allGuns[gunindex]);
        }
        else if (itemnumbers[selectitemnum] == 3)
        {
            Item_DefenseUp();
        }
        else if (itemnumbers[selectitemnum] == 4)
        {
            Item_ExpUp();
        }
        else if (itemnumbers[selectitemnum] == 5)
        {
            gunindex = 3;
            StartCoroutine(ShowGameMessageIE("Player2 Get CamoSniper"));
            GunController1.instance.EquipGun(GunController1.instance.allGuns[gunindex]);
        }
        else if (itemnumbers[selectitemnum] == 6)
        {
            Item_PlusBullet();
        }
        else if (itemnumbers[selectitemnum] == 7)
        {
            Item_GetMoreHPRecover();
        }
        else if (itemnumbers[selectitemnum] == 8)
        {
            gunindex = 5;
            StartCoroutine(ShowGameMessageIE("Player2 Get Bazooka"));
            GunController1.instance.EquipGun(GunController1.instance.allGuns[gunindex]);
        }
        else if (itemnumbers[selectitemnum] == 9)
        {
            Item_AllStateUp();
        }
        else if (itemnumbers[selectitemnum] == 10)
        {
            Item_ShotSpeedUp();
        }
        else if (itemnumbers[selectitemnum] == 11)
        {
            gunindex = 1;
            StartCoroutine(ShowGameMessageIE("Player2 Get MachineGun"));
            GunController1.instance.EquipGun(GunController1.instance.allGuns[gunindex]);
        }
        else if (itemnumbers[selectitemnum] == 12)
        {
            Item_GetMinion();
        }
        else if (itemnumbers[selectitemnum] == 13)
        {
            Item_NoDamage();
        }
        else if (itemnumbers[selectitemnum] == 14)
        {
            gunindex = 4;
            StartCoroutine(ShowGameMessageIE("Player2 Get UziGun"));
            GunController1.instance.EquipGun(GunController1.instance.allGuns[gunindex]);
        }
        else if (itemnumbers[selectitemnum] == 15)
        {
            Item_MinionShotSpeedUp();
        }
        else if (itemnumbers[selectitemnum] == 16)
        {
            Item_Size();
        }
    }
    /// <summary>
    /// Random.Range with ints excludes the upper bound, so slot 0 gets ids 0 to 4, slot 1 gets 5 to
    /// 9 and slot 2 gets 10 to 16. ItemImgs therefore needs 17 sprites.
    /// </summary>
    public void SetItem()
    {

        int i1 = UnityEngine.Random.Range(0, 5);
        itemnumbers[0] = i1;
        ItemBtns[0].image.sprite = ItemImgs[i1];

        int i2 = UnityEngine.Random.Range(5, 10);
        itemnumbers[1] = i2;
        ItemBtns[1].image.sprite = ItemImgs[i2];

        int i3 = UnityEngine.Random.Range(10, 17);
        itemnumbers[2] = i3;
        ItemBtns[2].image.sprite = ItemImgs[i3];

    }
    /// <summary>
    /// Destroy does not remove the references from bodyParts, so the list is cleared after the
    /// loop.
    /// </summary>
    public void ResetCondition()
    {
        Init();

        foreach (var bodyPart in bodyParts)
        {
            Destroy(bodyPart.gameObject);
        }
        bodyParts.Clear();
        orbCounter = 0;
    }
    public void Item_Size()
    {
        StartCoroutine(ShowGameMessageIE("Player2 SIZE"));
        // size stops at 5, so the scale tops out at 1 + 0.08 × 5 = 1.4 on every axis.
        if (size < 5)
        {
            size += 1;
        }
        transform.localScale = new Vector3(1f + sizeoff * size, 1f + sizeoff * size, 1f + sizeoff * size);

    }
    public void Item_SpeedUp()
    {
        StartCoroutine(ShowGameMessageIE("Player2 SPEED UP"));
        movespeed += 0.5f;
    }
    /// <summary>
    /// A heart's 0.3 becomes 0.45 once Item_GetMoreHPRecover has set Recoverratio to 1.5; that
    /// method sets the ratio rather than multiplying it, so repeat pickups keep it at 1.5.
    /// </summary>
    public void Item_RecoverHP(float recover)
    {
        PlayerHPImg.fillAmount += recover * Recoverratio;

    }
    public void Item_AttackUp()
    {
        StartCoroutine(ShowGameMessageIE("Player2 Power UP"));
        Attack += 0.1f;
    }
    public void Item_AttackUp_SpeedDown()
    {
        StartCoroutine(ShowGameMessageIE("Player2 Power UP But Speed Down"));
        Attack += 0.1f;
        movespeed -= 2f;
    }
    public void Item_DefenseUp()
    {
        StartCoroutine(ShowGameMessageIE("Player2 Defense UP"));
        Defense += 0.1f;
    }
    public void Item_ExpUp()
    {
        StartCoroutine(ShowGameMessageIE("Player2 Item Exp Up"));
        // The ratio compounds: two pickups give 1.1 × 1.1 = 1.21, which raises every later gauge
        // gain by 21 percent.
        itemfillamountratio *= 1.1f;
    }

    /// <summary>
    /// Steps the pair from (0,1) through (1,3), (0,3), (1,5), (0,5), (1,7) to (0,7). The first test
    /// checks only the end value. At (0,7) no branch matches, so further pickups change nothing.
    /// </summary>
    public void Item_PlusBullet()
    {
        StartCoroutine(ShowGameMessageIE("Player2 Bullet Plus"));
        if (bulletspawnend == 1)
        {
            bulletspawnstart = 1;
            bulletspawnend = 3;
        }
        else if (bulletspawnstart == 1 && bulletspawnend == 3)
        {
            bulletspawnstart = 0;
            bulletspawnend = 3;
        }
        else if (bulletspawnstart == 0 && bulletspawnend == 3)
        {
            bulletspawnstart = 1;
            bulletspawnend = 5;
        }
        else if (bulletspawnstart == 1 && bulletspawnend == 5)
        {
            bulletspawnstart = 0;
            bulletspawnend = 5;
        }
        else if (bulletspawnstart == 0 && bulletspawnend == 5)
        {
            bulletspawnstart = 1;
            bulletspawnend = 7;
        }
        else if (bulletspawnstart == 1 && bulletspawnend == 7)
        {
            bulletspawnstart = 0;
            bulletspawnend = 7;
        }
    }
    public void Item_GetMoreHPRecover()
    {
        StartCoroutine(ShowGameMessageIE("Player2 Get More HP"));
        Recoverratio = 1.5f;
    }
    public void Item_AllStateUp()
    {
        StartCoroutine(ShowGameMessageIE("Player2 All Stat UP"));
        Attack += 0.1f;
        Defense += 0.1f;
        movespeed += 0.3f;
    }
    public void Item_ShotSpeedUp()
    {
        StartCoroutine(ShowGameMessageIE("Player2 Shot speed up"));
        // The per-gun delay lives in GameUI and only the current gunindex entry changes: 0.5
        // becomes 0.4 and then 0.32, and any value already under 0.1 is pinned to 0.09.
        if (GameUI.instance.shotspeed[gunindex] < 0.1f)
        {
            GameUI.instance.shotspeed[gunindex] = 0.09f;
        }
        else
        {
            GameUI.instance.shotspeed[gunindex] *= 0.8f;
        }
    }
    public void Item_NoDamage()
    {
        StartCoroutine(ShowGameMessageIE("Player2 Super mode"));
        // Stopping the earlier routine keeps its last line from clearing isSupermode partway
        // through the new 10 seconds.
        if (superModeRoutine != null)
            StopCoroutine(superModeRoutine);
        superModeRoutine = SuperModeIE();
        StartCoroutine(superModeRoutine);
    }
    IEnumerator SuperModeIE()
    {
        isSupermode = true;
        Destroy(Instantiate(SuperEffect, new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), transform.rotation), 10f);
        yield return new WaitForSeconds(10f);
        isSupermode = false;
    }
    public void Item_GetMinion()
    {
        StartCoroutine(ShowGameMessageIE("Player2 Get Minion"));
        // SizeUp returns false on every path, so each call adds a segment: the first spawns at the
        // head and later ones at the current tail.
        if (SizeUp(orbCounter) == false)
        {
            orbCounter++;
            if (bodyParts.Count == 0)
            {
                Vector3 spawnPosition = transform.position;
                Transform addedBody = Instantiate(bodyObjects, spawnPosition, Quaternion.identity);
                bodyParts.Add(addedBody);
            }
            else
            {
                Vector3 spawnPosition = bodyParts[bodyParts.Count - 1].position;
                Transform addedBody = Instantiate(bodyObjects, spawnPosition, Quaternion.identity);
                bodyParts.Add(addedBody);
            }
        }
    }
    public void Item_MinionShotSpeedUp()
    {
        StartCoroutine(ShowGameMessageIE("Player2 Minion Shot Speed Up"));
        // Subtracts 0.2 with a floor of 0.5: from 0.6 the next call gives 0.5 instead of 0.4.
        if (minionShotSpeed - 0.2f <= 0.5f)
        {
            minionShotSpeed = 0.5f;
        }
        else
        {
            minionShotSpeed -= 0.2f;
        }
    }
    /// <summary>
    /// Advances currentOrb when x equals the current growOnThisOrb entry. Reading past the end of
    /// the array throws, and the exception is caught and logged.
    /// </summary>
    bool SizeUp(int x)
    {
        try
        {
            if (x == growOnThisOrb[currentOrb])
            {
                currentOrb++;
                return false;
            }
            return false;
        }
        catch (Exception)
        {
            Debug.Log("No more growth");
        }
        return false;
    }
    IEnumerator ShowGameMessageIE(string ment)
    {
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            if (Player.instance.ItemExplainTxt.text == string.Empty)
            {
                ItemExplainTxt.text = ment;
                // Tweens the label toward y 500 over 2.5 seconds, then sets its position back to
                // the TextPos captured in Start.
                iTween.MoveTo(ItemExplainTxt.gameObject,
                    iTween.Hash("y", 500f, "time", 2.5f, "delay", 0f, "easetype", iTween.EaseType.easeInOutExpo));
                ItemExplainTxt.transform.position = TextPos;
            }
            else
            {
                Player.instance.ItemExplainTxt.text = string.Empty;
                ItemExplainTxt.text = ment;
                iTween.MoveTo(ItemExplainTxt.gameObject,
                    iTween.Hash("y", 500f, "time", 2.5f, "delay", 0f, "easetype", iTween.EaseType.easeInOutExpo));
                ItemExplainTxt.transform.position = TextPos;
            }
        }
        else
        {
            ItemExplainTxt.text = ment;
            iTween.MoveTo(ItemExplainTxt.gameObject,
                iTween.Hash("y", 500f, "time", 2.5f, "delay", 0f, "easetype", iTween.EaseType.easeInOutExpo));
            ItemExplainTxt.transform.position = TextPos;
        }
        yield return new WaitForSeconds(1.0f);
        ItemExplainTxt.text = string.Empty;
    }
    public void ItemEffectCall()
    {
        StartCoroutine(ItemEffect());
    }
    /// <summary>
    /// Flashes the second GameUI effect image for 0.1 seconds; index 1 is used for this player
    /// here, as with ItemGaugebar.
    /// </summary>
    IEnumerator ItemEffect()
    {
        GameUI.instance.ImgEffect[1].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        GameUI.instance.ImgEffect[1].gameObject.SetActive(false);
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.transform.tag == "Item")
        {
            SoundCtrl.instance.SFX_itemget();
            Destroy(other.gameObject);

            // The gain per pickup shrinks with level, from 0.2 at level 0 to 0.001 past level 12,
            // scaled by itemfillamountratio. With the ratio at 1.1, level 0 adds 0.22 per pickup:
            // four pickups leave the bar at 0.88 and the fifth passes 1.
            if (level == 0)
            {
                itemfillamount = 0.2f * itemfillamountratio;
            }
            else if (level == 1)
            {
                itemfillamount = 0.17f * itemfillamountratio;
            }
            else if (level == 2)
            {
                itemfillamount = 0.15f * itemfillamountratio;
            }
            else if (level == 3)
            {
                itemfillamount = 0.12f * itemfillamountratio;
            }
            else if (level == 4)
            {
                itemfillamount = 0.1f * itemfillamountratio;
            }
            else if (level == 5)
            {
                itemfillamount = 0.08f * itemfillamountratio;
            }
            else if (level == 6)
            {
                itemfillamount = 0.06f * itemfillamountratio;
            }
            else if (level == 7)
            {
                itemfillamount = 0.03f * itemfillamountratio;
            }
            else if (level == 8)
            {
                itemfillamount = 0.02f * itemfillamountratio;
            }
            else if (level == 9)
            {
                itemfillamount = 0.01f * itemfillamountratio;
            }
            else if (level == 10)
            {
                itemfillamount = 0.008f * itemfillamountratio;
            }
            else if (level == 11)
            {
                itemfillamount = 0.006f * itemfillamountratio;
            }
            else if (level == 12)
            {
                itemfillamount = 0.003f * itemfillamountratio;
            }
            else
            {
                itemfillamount = 0.001f * itemfillamountratio;
            }
            GameUI.instance.ItemGaugebar[1].fillAmount += itemfillamount;
            StartCoroutine(ItemEffect());
            // A full bar resets to 0 without keeping the overflow, raises the level and rolls
            // three new items into the punched item box.
            if (GameUI.instance.ItemGaugebar[1].fillAmount >= 1f)
            {
                GameUI.instance.ItemGaugebar[1].fillAmount = 0f;
                level++;
                GameUI.instance.Player1_Leveltxt.text = "LV." + level;
                SetItem();
                ItemBoxObj.SetActive(true);
                iTween.PunchScale(ItemBoxObj, iTween.Hash("x", 0.3f, "y", 0.3f, "z", 0.3f, "time", 1f));

            }

        }
        if (other.transform.tag == "Bigitem")
        {
            Destroy(other.gameObject);
            SoundCtrl.instance.SFX_itemget();
            StartCoroutine(ItemEffect());
            // A big item levels up at once, whatever the gauge shows, and drops a storm prefab 20
            // units above the player that is removed after 20 seconds.
            Destroy(Instantiate(GameUI.instance.Storm1Pref, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 20f, gameObject.transform.position.z), Quaternion.identity), 20f);
            GameUI.instance.ItemGaugebar[1].fillAmount = 0f;
            level++;
            GameUI.instance.Player1_Leveltxt.text = "LV." + level;
            SetItem();
            ItemBoxObj.SetActive(true);
            iTween.PunchScale(ItemBoxObj, iTween.Hash("x", 0.3f, "y", 0.3f, "z", 0.3f, "time", 1f));

        }


        if (other.transform.tag == "Heart")
        {
            SoundCtrl.instance.SFX_heart();
            Destroy(other.gameObject);
            Item_RecoverHP(0.3f);
        }

        // In battle, a boundary hit ends the match only if Player.instance has not already lost,
        // and it marks both players over. Outside battle, the single-player loss path also stops
        // enemy spawning.
        if (GameUI.instance.isbattle == true)
        {

            if (other.transform.tag == "Boundry")
            {
                if (Player.instance.isOver == false)
                {
                    // Deactivating runs OnDisable, which resets the stats and removes the body.
                    gameObject.SetActive(false);
                    Player.instance.isOver = true;
                    instance.isOver = true;
                    GameUI.instance.isStart = false;
                    GameUI.instance.Lose_Player1();
                }
            }
        }
        else
        {
            if (other.transform.tag == "Boundry")
            {

                gameObject.SetActive(false);
                Player.instance.isOver = true;
                GameUI.instance.isStart = false;
                GameUI.instance.Lose_Player_1play();
                GameUI.instance.StopGenEnemy();
            }
        }

        if (other.transform.tag == "Obs")
        {
        }
    }
}
