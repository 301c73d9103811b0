/*
 * Mirror of the Player-side enemy, aimed at the object tagged Player1 with a PlayerPos fallback.
 * It chases on a NavMeshAgent and re-paths every 0.25 s. When Update sees the target in reach,
 * Attack disables the agent, lunges out and back, then damages Player1.instance. An empty HP image
 * saves the best score, hides both players and HP bars, spawns ParticleEffect1 and calls
 * Lose_Player1 in battle or the single-player loss otherwise. Damage removes the enemy and adds a
 * point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
[RequireComponent (typeof (NavMeshAgent))]
public class Enemy1 : MonoBehaviour
{
    public enum State
    {
        Idle,Chasing,Attack
    }
    NavMeshAgent pathfinder;
    Transform target;
    /// <summary>
    /// Added to both radii to form the attack range. UpdatePath uses half of it for the standoff
    /// distance.
    /// </summary>
    float attackDistanceThreshold = 0.5f;
    float timeBetweenAttacks = 1f;
    /// <summary>
    /// Earliest Time.time for the next attack. At 0 it allows an immediate first attack.
    /// </summary>
    float nextAttackTime;
    
    /// <summary>
    /// Set to Attack during a lunge so UpdatePath stops issuing destinations.
    /// </summary>
    State currentstate;
    float myCollisionRadius;
    float targetCollisionRadius;
    public GameObject ParticleEffect;
    public GameObject ParticleEffect1;
    public int bestscore;
    public int bestscore2;
    void Start() {
        // Cached here; later comparisons use these values, not fresh reads.
        bestscore = EncryptedPlayerPrefs.GetInt("BEST", 0);
        bestscore2 = EncryptedPlayerPrefs.GetInt("BEST2", 0);
        
        myCollisionRadius = GetComponent<CapsuleCollider>().radius;
        // Constant, independent of the target's actual collider.
        targetCollisionRadius = 0.5f;
        
       
        
        currentstate = State.Chasing;
        pathfinder = GetComponent<NavMeshAgent>();

        if (GameObject.FindGameObjectWithTag("Player1") != null)
        {
            target = GameObject.FindGameObjectWithTag("Player1").transform;
        }
        else
        {
            target = GameObject.FindGameObjectWithTag("PlayerPos").transform;
        }
        
        StartCoroutine(UpdatePath());
    }
    void Update() {
        if(GameUI.instance.isStart == true)      
        {
            if (Time.time > nextAttackTime)
            {
                float sqrDistanceToTarget = (target.position - transform.position).sqrMagnitude;
                // Compared squared. With own radius 0.5, (0.5+0.5+0.5)² = 2.25 means a reach of
                // 1.5 units between centres.
                if (sqrDistanceToTarget < Mathf.Pow(attackDistanceThreshold + myCollisionRadius + targetCollisionRadius, 2))
                {
                    // Setting this first blocks repeat attacks for 1 s while the roughly 0.2 s
                    // lunge runs.
                    nextAttackTime = Time.time + timeBetweenAttacks;

                    StartCoroutine(Attack());
                }
            }
        }
    }
    /// <summary>
    /// Scores one point per call, punches the score text's scale and destroys this enemy.
    /// </summary>
    public void Damage(float damage)
    {
        GameUI.instance.score++;
        GameUI.instance.ScoreTxt.text = string.Empty + GameUI.instance.score;
        iTween.PunchScale(GameUI.instance.ScoreTxt.gameObject,iTween.Hash("x",.5f, "y",.5f, "z",.5f, "time",0.5f));
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Saves to BEST2 in two-player mode or to BEST otherwise, only when the score exceeds the
    /// value read in Start.
    /// </summary>
    public void UpdateBestScore()
    {
        if (GameUI.instance.is2play)
        {
            if (GameUI.instance.score > bestscore2)
            {
                EncryptedPlayerPrefs.SetInt("BEST2", GameUI.instance.score);
            }
        }
        else
        {
            if (GameUI.instance.score > bestscore)
            {
                EncryptedPlayerPrefs.SetInt("BEST", GameUI.instance.score);
            }
        }
    }
    IEnumerator Attack()
    {
        SoundCtrl.instance.SFX_enemyattack();
        currentstate = State.Attack;
        // Agent off so the manual position changes are not overridden. It is turned back on after
        // the lunge.
        pathfinder.enabled = false;

        Vector3 originalPosition = transform.position;
        Vector3 dirToTarget = (target.position - transform.position).normalized;
        // Stops myCollisionRadius short of the target's centre.
        Vector3 attackPosition = target.position - dirToTarget * (myCollisionRadius);

        float percent = 0;
        float attackspeed = 5;

        while (percent <= 1)
        {
            percent += Time.deltaTime * attackspeed;
            // 4(p − p²) peaks at 1 when p=0.5 and returns to 0 at p=1, which gives an out-and-back
            // lunge of about 0.2 s at speed 5.
            float interpolation = (-Mathf.Pow(percent, 2) + percent) * 4;
            transform.position = Vector3.Lerp(originalPosition, attackPosition, interpolation);

            yield return null;
        }
        


        currentstate = State.Chasing;
        pathfinder.enabled = true;
        // Damage happens only after the lunge and only while a Player1-tagged object exists.
        if (GameObject.FindGameObjectWithTag("Player1") != null)
        {
            Player1.instance.Damage(0.3f);
            // Zero HP fill is treated as this player's death.
            if (Player1.instance.PlayerHPImg.fillAmount <= 0)
            {
               
                UpdateBestScore();

                
                // Clearing isStart halts attack checks in every enemy's Update.
                GameUI.instance.isStart = false;
                Player1.instance.isOver = true;
                
                
                
                GameUI.instance.PlayerPref[1].SetActive(false);
                GameUI.instance.PlayerHP1.SetActive(false);
                
                GameUI.instance.PlayerPref[0].SetActive(false);
                GameUI.instance.PlayerHP.SetActive(false);
                
                // Death effect at this enemy's pose, removed after 2 s.
                Destroy(Instantiate(ParticleEffect1, this.transform.position, Quaternion.Euler(this.transform.eulerAngles.x, this.transform.eulerAngles.y, this.transform.eulerAngles.z)), 2);
                
                // Battle reports Player1's loss, and other modes use the single-player loss.
                if (GameUI.instance.isbattle)
                {
                    GameUI.instance.Lose_Player1();
                }
                else
                {
                    GameUI.instance.Lose_Player_1play();
                }
                
            }
           
        }

    }
    IEnumerator UpdatePath()
    {
        float refreshRate = 0.25f;

        // Stops once the target Transform is destroyed and compares equal to null.
        while(target != null)
        {
            if(currentstate == State.Chasing)
            {
                Vector3 dirToTarget = (target.position - transform.position).normalized;
                // For example 0.5+0.5+0.25 = 1.25 from the target, inside the 1.5 attack reach, so
                // reaching it lets Update attack.
                Vector3 targetPosition = target.position-dirToTarget * (myCollisionRadius + targetCollisionRadius + attackDistanceThreshold / 2);


                pathfinder.SetDestination(targetPosition);
                
            }
            // Scaled wait; it halts when Time.timeScale is zero.
            yield return new WaitForSeconds(refreshRate);
        }
    }
}
