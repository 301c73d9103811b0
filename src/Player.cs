/*
 * Controls one player's avatar: each fixed step it moves the object forward at movespeed and
 * applies the yaw held in currentRotation. UI button handlers only set flags (isGo, isRight,
 * istrigger and so on), and Update turns those flags into extra movement, turning, and hold or
 * release calls on the required GunController. Collisions with tagged objects drive progression:
 * items fill a gauge whose per-pickup step shrinks with level, and a full gauge raises the level,
 * rolls three choices into itemnumbers and shows ItemBoxObj, whose buttons apply the chosen
 * upgrade through GetItem. HP is the fill amount of PlayerHPImg, lowered by Damage and raised by
 * hearts. Touching a boundary deactivates the object, and OnDisable then restores starting stats
 * through ResetCondition and Init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Unity adds a GunController whenever this component is added, so the GetComponent call in Start
/// has one to return.
/// </summary>
[RequireComponent(typeof(GunController))]
public class Player : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; the boundary handler writes isOver through it, and there it refers to
    /// this same object.
    /// </summary>
    public static Player instance;

    /// <summary>
    /// Yaw in degrees. Update changes it while a turn flag is set, and FixedUpdate writes it into
    /// the rotation; Init starts it at 90.
    /// </summary>
    public float currentRotation;

    public float movespeed;

    GunController gunController;

    /// <summary>
    /// Direction switch read by TurnRight: true turns right, false turns left. Only TurnLeft and
    /// Init change it.
    /// </summary>
    public bool turn;

    public Image PlayerHPImg;

    public GameObject ItemBoxObj;

    /// <summary>
    /// True while the fire button is held; Update sends a hold or a release to the gun every frame
    /// based on it.
    /// </summary>
    public bool istrigger;

    public Button[] ItemBtns;

    public Sprite[] ItemImgs;

    public int selectitemnum;

    /// <summary>
    /// Rolled item ids for the three item-box slots, written by SetItem; only indices 0 to 2 are
    /// used.
    /// </summary>
    public int[] itemnumbers;

    public int level;

    public Text ItemExplainTxt;

    /// <summary>
    /// Raised by 0.1 per attack pick. In Damage it is Player1's Attack, not this one, that scales
    /// incoming hits.
    /// </summary>
    public float Attack;

    /// <summary>
    /// Flat amount subtracted from each hit in Damage.
    /// </summary>
    public float Defense;

    /// <summary>
    /// Gauge step for one collected Item, recomputed on every pickup as a level-based base times
    /// itemfillamountratio.
    /// </summary>
    public float itemfillamount;

    public float itemfillamountratio;

    public float Recoverratio;

    public bool isSupermode;
    /// <summary>
    /// Kept so a repeated invulnerability pick can stop the running window; StopCoroutine needs the
    /// same IEnumerator instance that was started.
    /// </summary>
    IEnumerator superModeRoutine;

    /// <summary>
    /// Pair advanced step by step by Item_PlusBullet; Init starts them at 0 and 1.
    /// </summary>
    public int bulletspawnstart;
    public int bulletspawnend;

    public float msBetweenShots;
    public float minionShotSpeed;
    public bool isStart;

    public GameObject SuperEffect;
    /// <summary>
    /// While true, FixedUpdate stops moving, rotating and updating body segments.
    /// </summary>
    public bool isOver;
    public GameObject PlayerPos;

    /// <summary>
    /// Scale gained per size step; with size capped at 5 the scale tops out at 1 + 0.08 × 5 = 1.4.
    /// </summary>
    public float sizeoff;
    public float size;

    /// <summary>
    /// Start position of the item message text, captured in Start and restored after each tween is
    /// started.
    /// </summary>
    public Vector3 TextPos;

    public GameObject ParticleEffect;

    public float rotationSensitivity = 200f;

    /// <summary>
    /// Set by the press and release handlers below and read every frame in Update.
    /// </summary>
    public bool isGo, isBack, isRight, isLeft;
    /// <summary>
    /// Index into GunController.instance.allGuns and into GameUI's shotspeed array.
    /// </summary>
    public int gunindex;
    public float autoshoottime = 0.8f;
    Vector3 headV;
    /// <summary>
    /// Spawned body segments in order from head to tail; the last entry is where the next segment
    /// appears.
    /// </summary>
    public List<Transform> bodyParts = new List<Transform>();
    public Transform bodyObjects;
    Vector3 currentSize = Vector3.one;
    public float growRate = 0.1f;
    public float bodyPartOverTimeFollow = 0.3f;
    /// <summary>
    /// Count of segments added since the last reset, passed to SizeUp.
    /// </summary>
    int orbCounter;
    public int[] growOnThisOrb;
    /// <summary>
    /// Position in growOnThisOrb, advanced by SizeUp.
    /// </summary>
    int currentOrb;

    /// <summary>
    /// Awake runs before OnEnable on the same object, so PlayerPos is found before OnEnable moves
    /// the player onto it. FindGameObjectWithTag returns null when no object has the tag, and the
    /// .gameObject access then throws.
    /// </summary>
    private void Awake()
    {
        // 처음 시작 위치로
        PlayerPos = GameObject.FindGameObjectWithTag("PlayerPos").gameObject;

        instance = this;
    }


    /// <summary>
    /// Start runs after the first OnEnable. Init reads GunController.instance, so that must already
    /// be set when Start runs.
    /// </summary>
    void Start()
    {
        TextPos = ItemExplainTxt.transform.position;
        gunController = GetComponent<GunController>();
        itemnumbers = new int[10];
        Init();
    }

    // 오브젝트 재활성화 시 초기화
    void OnEnable()
    {
        // Undoes any growth from Item_Size and puts the player back at the start point each time
        // it is enabled.
        transform.localScale = Vector3.one;
        this.transform.position = PlayerPos.transform.position;
    }

    void OnDisable()
    {
        // Every deactivation, including the boundary hit in OnCollisionEnter, restores starting
        // stats and destroys all segments.
        ResetCondition();
    }

    /// <summary>
    /// Restores starting stats and re-equips gun 0. The level text is written only when a GameUI
    /// exists, while the gun call assumes GunController.instance and allGuns[0] exist.
    /// </summary>
    public void Init()
    {
        currentRotation = 90f;
        gunindex = 0;
        Attack = 0;
        Defense = 0;

        sizeoff = 0.08f;
        size = 0;

        level = 0;
        if (FindObjectOfType<GameUI>() != null)
            GameUI.instance.Player_Leveltxt.text = "LV." + level;

        GunController.instance.EquipGun(GunController.instance.allGuns[gunindex]);
        minionShotSpeed = 3f;
        msBetweenShots = 100;
        Recoverratio = 1f;
        bulletspawnstart = 0;
        bulletspawnend = 1;
        movespeed = 3.5f;
        itemfillamount = 0.2f;
        itemfillamountratio = 1f;
        istrigger = false;
        isRight = false;
        isLeft = false;
        turn = false;

        isSupermode = false;
        isStart = false;
        isOver = false;
    }

    /// <summary>
    /// The On/Off pairs are meant for press and release events; each only sets a flag that Update
    /// reads.
    /// </summary>
    public void MoveGoOn()
    {
        isGo = true;
    }

    public void MoveBackOn()
    {
        isBack = true;
    }

    public void MoveRightOn()
    {
        isRight = true;
    }

    public void MoveLeftOn()
    {
        isLeft = true;
    }

    public void MoveGoOff()
    {
        isGo = false;
    }

    public void MoveBackOff()
    {
        isBack = false;
    }

    public void MoveRightOff()
    {
        isRight = false;
    }

    public void MoveLeftOff()
    {
        isLeft = false;
    }

    /// <summary>
    /// Forward and back movement here adds to the constant forward motion in FixedUpdate: at speed
    /// 3.5 with isGo the player covers about 7 units per second, and with isBack the two cancel
    /// out.
    /// </summary>
    void Update()
    {
        // 버튼으로 총 쏠 때
        if (istrigger == true)
        {
            gunController.OnTriggerHold();
        }
        else
        {
            gunController.OnTriggerRelease();
        }

        if (isGo == true)
        {
            transform.position += transform.forward * movespeed * Time.deltaTime;
        }

        if (isBack == true)
        {
            transform.position += transform.forward * -movespeed * Time.deltaTime;
        }

        // At 200 degrees per second, holding a turn for 0.45 s changes the yaw by 90 degrees; the
        // next FixedUpdate applies it.
        if (isRight == true)
        {
            currentRotation += rotationSensitivity * Time.deltaTime;
        }
        if (isLeft == true)
        {
            currentRotation -= rotationSensitivity * Time.deltaTime;
        }
    }

    /// <summary>
    /// Rocks the object about its local Z axis by +50 then −50 degrees every 0.3 s until the
    /// coroutine is stopped.
    /// </summary>
    IEnumerator ShakeBodyIE()
    {
        while (true)
        {
            transform.localEulerAngles = transform.localEulerAngles + Vector3.forward * 50;
            yield return new WaitForSeconds(0.3f);

            transform.localEulerAngles = transform.localEulerAngles + Vector3.forward * -50;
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
    /// Starts turning in the direction chosen by turn and cancels the other direction; it never
    /// changes turn itself.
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

    /// <summary>
    /// Flips the direction switch and stops any turning, so the next TurnRight turns the other way.
    /// </summary>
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

    /// <summary>
    /// One hold call with no matching release; unless istrigger is true, the next Update sends a
    /// release.
    /// </summary>
    public void ShootBtn()
    {
        gunController.OnTriggerHold();
    }

    /// <summary>
    /// Calls the trigger every autoshoottime seconds (0.8 by default); Update's per-frame release
    /// still runs while istrigger is false.
    /// </summary>
    IEnumerator AutoShootIE()
    {
        while (true)
        {
            yield return new WaitForSeconds(autoshoottime);
            gunController.OnTriggerHold();
        }
    }

    /// <summary>
    /// Each fixed step every segment copies the head's current scale and follow time, so size picks
    /// reach the whole chain. Each segment needs a SnakeBody component.
    /// </summary>
    void ApplyingStuffForBody()
    {
        foreach (var item in bodyParts)
        {
            item.localScale = this.transform.localScale;
            item.GetComponent<SnakeBody>().overTime = bodyPartOverTimeFollow;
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

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so this moves movespeed units per
    /// second at any frame rate.
    /// </summary>
    void MoveForward()
    {
        transform.position += transform.forward * movespeed * Time.deltaTime;
    }

    void Rotation()
    {
        transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.x, currentRotation, transform.rotation.z));
    }

    // 데미지
    public void Damage(float damage)
    {
        if (!isSupermode)
        {
            if (GameObject.FindGameObjectWithTag("Player1") != null)
            {
                if (damage * (1 + Player1.instance.Attack) - Defense <= 0)
                {
                    PlayerHPImg.fillAmount -= 0.1f;
                }
                else
                {
                    PlayerHPImg.fillAmount -= damage * (1 + Player1.instance.Attack) - Defense;
                }
            }
            else
            {
                if (damage - Defense <= 0)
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
    /// Item-box buttons: each picks one of the three rolled slots, hides the box, then applies that
    /// slot's item.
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
    /// Maps the rolled id in the chosen slot to an effect. Ids 2, 5, 8, 11 and 14 equip guns 2, 3,
    /// 5, 1 and 4 of allGuns, and the others call the Item_ methods. An id outside 0 to 16 does
    /// nothing.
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
            // A gun pick replaces gunindex, which also changes which shotspeed entry
            // Item_ShotSpeedUp adjusts.
            gunindex = 2;
            StartCoroutine(ShowGameMessageIE("Player1 Get ShotGun"));
            GunController.instance.EquipGun(GunController.instance.allGuns[gunindex]);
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
            StartCoroutine(ShowGameMessageIE("Player1 Get CamoSniper"));
            GunController.instance.EquipGun(GunController.instance.allGuns[gunindex]);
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
            StartCoroutine(ShowGameMessageIE("Player1 Get Bazooka"));
            GunController.instance.EquipGun(GunController.instance.allGuns[gunindex]);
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
            StartCoroutine(ShowGameMessageIE("Player1 Get MachineGun"));
            GunController.instance.EquipGun(GunController.instance.allGuns[gunindex]);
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
            StartCoroutine(ShowGameMessageIE("Player1 Get UziGun"));
            GunController.instance.EquipGun(GunController.instance.allGuns[gunindex]);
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

    // 아이템 박스에 아이템들 배정
    public void SetItem()
    {
        int num = Random.Range(0, 5);
        itemnumbers[0] = num;
        ItemBtns[0].image.sprite = ItemImgs[num];

        int num1 = Random.Range(5, 10);
        itemnumbers[1] = num1;
        ItemBtns[1].image.sprite = ItemImgs[num1];

        int num2 = Random.Range(10, 17);
        itemnumbers[2] = num2;
        ItemBtns[2].image.sprite = ItemImgs[num2];
    }

    // 데스후 초기화
    public void ResetCondition()
    {
        Init();

        foreach (var item in bodyParts)
        {
            Destroy(item.gameObject);
        }
        bodyParts.Clear();
        orbCounter = 0;
    }



    // 아이템 목록
    public void Item_Size()
    {
        StartCoroutine(ShowGameMessageIE("Player1 SIZE"));

        if (size < 5) { size++; }
        this.transform.localScale = new Vector3(1 + sizeoff * size, 1 + sizeoff * size, 1 + sizeoff * size);

    }

    public void Item_SpeedUp()
    {
        StartCoroutine(ShowGameMessageIE("Player1 SPEED UP"));
        movespeed += 0.5f;
    }

    /// <summary>
    /// A heart passes 0.3, so it restores 0.3 of the bar, or 0.45 once Recoverratio is 1.5.
    /// </summary>
    public void Item_RecoverHP(float recover)
    {
        PlayerHPImg.fillAmount += recover * Recoverratio;
    }

    public void Item_AttackUp()
    {
        StartCoroutine(ShowGameMessageIE("Player1 Power UP"));
        Attack += 0.1f;
    }

    /// <summary>
    /// Trades 2 speed for 0.1 attack; from the starting 3.5, one use leaves a speed of 1.5.
    /// </summary>
    public void Item_AttackUp_SpeedDown()
    {
        StartCoroutine(ShowGameMessageIE("Player1 Power UP But Speed Down"));
        Attack += 0.1f;
        movespeed -= 2f;
    }

    public void Item_DefenseUp()
    {
        StartCoroutine(ShowGameMessageIE("Player1 Defense UP"));
        Defense += 0.1f;
    }

    /// <summary>
    /// Multiplicative: two picks give 1.1 × 1.1 = 1.21, so a level-0 pickup fills 0.242 instead of
    /// 0.2.
    /// </summary>
    public void Item_ExpUp()
    {
        StartCoroutine(ShowGameMessageIE("Player1 Item Exp Up"));
        itemfillamountratio *= 1.1f;
    }

    // 추가 총알 발사 시스템
    public void Item_PlusBullet()
    {
        StartCoroutine(ShowGameMessageIE("Player1 Bullet Plus"));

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

    /// <summary>
    /// Sets the value instead of adding to it, so picking this again keeps 1.5.
    /// </summary>
    public void Item_GetMoreHPRecover()
    {
        StartCoroutine(ShowGameMessageIE("Player1 Get More HP"));
        Recoverratio = 1.5f;
    }

    public void Item_AllStateUp()
    {
        StartCoroutine(ShowGameMessageIE("Player1 All Stat UP"));
        Attack += 0.1f;
        Defense += 0.1f;
        movespeed += 0.3f;
    }

    /// <summary>
    /// Shrinks the current gun's shot interval stored in GameUI by 20% per pick, e.g. 0.2 → 0.16 →
    /// 0.128. Once the stored value is under 0.1, a pick sets it to 0.09.
    /// </summary>
    public void Item_ShotSpeedUp()
    {
        StartCoroutine(ShowGameMessageIE("Player1 Shot speed up"));

        if (GameUI.instance.shotspeed[gunindex] < 0.1f)
            GameUI.instance.shotspeed[gunindex] = 0.09f;
        else
            GameUI.instance.shotspeed[gunindex] *= 0.8f;
    }

    public void Item_NoDamage()
    {
        StartCoroutine(ShowGameMessageIE("Player1 Super mode"));
        if (superModeRoutine != null)
            StopCoroutine(superModeRoutine);
        superModeRoutine = SuperModeIE();
        StartCoroutine(superModeRoutine);
    }

    IEnumerator SuperModeIE()
    {
        isSupermode = true;
        // The effect object and the invulnerability window both last 10 s. Picking this item again
        // stops the earlier window, so the new one runs its full 10 s.
        Destroy(Instantiate(SuperEffect, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation), 10);
        yield return new WaitForSeconds(10);
        isSupermode = false;
    }

    /// <summary>
    /// SizeUp returns false on every path, so each pick adds a segment. The first goes at the
    /// head's position and later ones at the last segment's position, so the chain grows from its
    /// tail.
    /// </summary>
    public void Item_GetMinion()
    {
        StartCoroutine(ShowGameMessageIE("Player1 Get Minion"));
        if (SizeUp(orbCounter) == false)
        {
            orbCounter++;

            if (bodyParts.Count == 0)
            {
                Vector3 pos = transform.position;
                Transform obj = Instantiate(bodyObjects, pos, Quaternion.identity);
                bodyParts.Add(obj);
            }

            else
            {
                Vector3 pos = bodyParts[bodyParts.Count - 1].position;
                Transform obj = Instantiate(bodyObjects, pos, Quaternion.identity);
                bodyParts.Add(obj);
            }
        }
    }

    public void Item_MinionShotSpeedUp()
    {
        StartCoroutine(ShowGameMessageIE("Player1 Minion Shot Speed Up"));

        // Each pick lowers the value by 0.2, with 0.5 as the floor. Starting from 3 that is 3 →
        // 2.8 → … ; a pick that would take it to 0.5 or below sets it to 0.5.
        if (minionShotSpeed - 0.2f <= 0.5f)
            minionShotSpeed = 0.5f;
        else
            minionShotSpeed -= 0.2f;
    }

    /// <summary>
    /// Advances currentOrb when x equals the next entry of growOnThisOrb. Once currentOrb passes
    /// the array's end, or if the array is null, the exception is caught and logged. It returns
    /// false in every case.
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

            else
                return false;
        }

        catch (System.Exception)
        {
            Debug.Log("No more growth");
        }

        return false;
    }

    // 아이템 설명창
    IEnumerator ShowGameMessageIE(string ment)
    {
        // 플레이어 2명일 때
        if (GameObject.FindGameObjectWithTag("Player1") != null)
        {
            // 기존 설명창이 없으면 출력
            if (Player1.instance.ItemExplainTxt.text == string.Empty)
            {
                this.ItemExplainTxt.text = ment;

                iTween.MoveTo(ItemExplainTxt.gameObject, iTween.Hash(
                    "y", 500f,
                    "time", 2.5f,
                    "delay", 0f,
                    "easetype", iTween.EaseType.easeInOutExpo
                    ));

                ItemExplainTxt.transform.position = TextPos;
            }
            // 기존 설명창이 있으면 지우고 출력
            else
            {
                Player1.instance.ItemExplainTxt.text = string.Empty;

                this.ItemExplainTxt.text = ment;

                iTween.MoveTo(ItemExplainTxt.gameObject, iTween.Hash(
                    "y", 500f,
                    "time", 2.5f,
                    "delay", 0f,
                    "easetype", iTween.EaseType.easeInOutExpo
                    ));

                ItemExplainTxt.transform.position = TextPos;
            }
        }
        // 플레이어 1명일 때
        else
        {
            this.ItemExplainTxt.text = ment;

            iTween.MoveTo(ItemExplainTxt.gameObject, iTween.Hash(
                "y", 500f,
                "time", 2.5f,
                "delay", 0f,
                "easetype", iTween.EaseType.easeInOutExpo
                ));

            ItemExplainTxt.transform.position = TextPos;
        }

        yield return new WaitForSeconds(1f);
        this.ItemExplainTxt.text = string.Empty;
    }

    /// <summary>
    /// Public entry for the 0.1 s flash of GameUI's first effect image, since a coroutine has to be
    /// started from a MonoBehaviour.
    /// </summary>
    public void ItemEffectCall()
    {
        StartCoroutine(ItemEffect());
    }

    IEnumerator ItemEffect()
    {
        GameUI.instance.ImgEffect[0].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        GameUI.instance.ImgEffect[0].gameObject.SetActive(false);
    }

    /// <summary>
    /// Each tag is tested in its own if, so the boundary check runs after any pickup branch in the
    /// same collision.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        // 일반 아이템
        if (other.transform.tag == "Item")
        {
            SoundCtrl.instance.SFX_itemget();
            Destroy(other.gameObject);

            // 레벨 난이도 조절
            if (level == 0)
            {
                // The base step drops with level, from 0.2 at level 0 to 0.001 from level 13 on.
                // At level 3 with ratio 1, filling the gauge takes nine pickups (8 × 0.12 = 0.96,
                // and the ninth reaches 1.08).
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

            GameUI.instance.ItemGaugebar[0].fillAmount += itemfillamount;

            StartCoroutine(ItemEffect());

            // 일반 아이템 게이지 가득찬 경우
            if (GameUI.instance.ItemGaugebar[0].fillAmount >= 1)
            {
                // Any overflow past 1 is lost when the gauge resets to 0. A second level-up before
                // a choice is made rerolls all three slots.
                GameUI.instance.ItemGaugebar[0].fillAmount = 0;
                level++;
                GameUI.instance.Player_Leveltxt.text = "LV." + level;
                SetItem();

                ItemBoxObj.SetActive(true);

                iTween.PunchScale(ItemBoxObj, iTween.Hash(
              "x", 0.3f,
              "y", 0.3f,
              "z", 0.3f,
              "time", 1f
              ));

            }
        }

        // 폭풍 아이템
        if (other.transform.tag == "Bigitem")
        {
            // Levels up at once whatever the gauge holds, discarding its progress, and spawns the
            // storm prefab 20 units above the player, destroyed after 20 s.
            Destroy(other.gameObject);
            SoundCtrl.instance.SFX_itemget();
            StartCoroutine(ItemEffect());

            Destroy(Instantiate(GameUI.instance.StormPref, new Vector3(this.gameObject.transform.position.x,
                this.gameObject.transform.position.y + 20,
                this.gameObject.transform.position.z),
                Quaternion.identity), 20f);

            GameUI.instance.ItemGaugebar[0].fillAmount = 0;
            level++;
            GameUI.instance.Player_Leveltxt.text = "LV." + level;
            SetItem();

            ItemBoxObj.SetActive(true);

            iTween.PunchScale(ItemBoxObj, iTween.Hash(
          "x", 0.3f,
          "y", 0.3f,
          "z", 0.3f,
          "time", 1f
          ));
        }

        // 하트 아이템
        if (other.transform.tag == "Heart")
        {
            SoundCtrl.instance.SFX_heart();
            Destroy(other.gameObject);
            Item_RecoverHP(0.3f);
        }

        // In battle mode the loss counts only while Player1 is still in play, so a boundary hit
        // after the other player has lost does nothing.
        if (GameUI.instance.isbattle)
        {
            if (other.transform.tag == "Boundry" && !Player1.instance.isOver)
            {
                // SetActive(false) runs OnDisable immediately, and its Init sets isOver back to
                // false; setting isOver after this call is what leaves it true.
                gameObject.SetActive(false);
                instance.isOver = true;
                Player1.instance.isOver = true;
                GameUI.instance.isStart = false;

                GameUI.instance.Lose_Player();

            }
        }

        //1play
        else
        {
            if (other.transform.tag == "Boundry")
            {
                // Same order as the battle branch, so isOver stays true after OnDisable's reset;
                // single play also stops enemy generation.
                gameObject.SetActive(false);
                instance.isOver = true;
                GameUI.instance.isStart = false;

                GameUI.instance.Lose_Player_1play();
                GameUI.instance.StopGenEnemy();
            }
        }
    }
}
