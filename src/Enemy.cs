/*
 * Drives a NavMeshAgent toward the object tagged Player, or PlayerPos if none exists, and re-paths
 * every 0.25 s while in the Chasing state. When Update finds the target within reach, the Attack
 * coroutine switches to Attack, disables the agent and lunges out and back. It then damages
 * Player.instance. If the HP image is empty, it saves the best score, stops the game and calls the
 * matching GameUI lose method. Damage is the path by which other code kills this enemy and scores
 * a point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
[RequireComponent (typeof (NavMeshAgent))]
public class Enemy : MonoBehaviour
{
    public enum State
    {
        Idle,Chasing,Attack
    }
    NavMeshAgent pathfinder;
    Transform target;
    /// <summary>
    /// Extra gap beyond both collision radii within which an attack starts. UpdatePath uses half of
    /// it to place its standoff point.
    /// </summary>
    float attackDistanceThreshold = 0.5f;
    float timeBetweenAttacks = 1f;
    /// <summary>
    /// Time.time before which no new attack may start. It begins at 0, so the first attack can
    /// start as soon as the target is in range.
    /// </summary>
    float nextAttackTime;
    
    /// <summary>
    /// Only Chasing lets UpdatePath set destinations. Attack holds them off while the lunge runs.
    /// </summary>
    State currentstate;
    float myCollisionRadius;
    float targetCollisionRadius;
    public GameObject ParticleEffect;
    public GameObject ParticleEffect1;
    public int bestscore;
    public int bestscore2;
    void Start() {
        // Read once here; UpdateBestScore compares the final score against these values.
        bestscore = EncryptedPlayerPrefs.GetInt("BEST", 0);
        bestscore2 = EncryptedPlayerPrefs.GetInt("BEST2", 0);
        
        myCollisionRadius = GetComponent<CapsuleCollider>().radius;
        // Fixed at 0.5 rather than read from the target's collider.
        targetCollisionRadius = 0.5f;
        
       
        
        currentstate = State.Chasing;
        pathfinder = GetComponent<NavMeshAgent>();

        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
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
                // Squared lengths are compared to skip a square root. With a 0.5 own radius the
                // limit is (0.5+0.5+0.5)² = 2.25, so attacks start closer than 1.5 units.
                if (sqrDistanceToTarget < Mathf.Pow(attackDistanceThreshold + myCollisionRadius + targetCollisionRadius, 2))
                {
                    // Set before starting the coroutine so that no second attack starts for 1 s.
                    // The lunge itself takes about 0.2 s.
                    nextAttackTime = Time.time + timeBetweenAttacks;

                    StartCoroutine(Attack());
                }
            }
        }
    }
    /// <summary>
    /// Each call adds one point, refreshes the score text with a punch-scale effect and destroys
    /// this enemy.
    /// </summary>
    public void Damage(float damage)
    {
        GameUI.instance.score++;
        GameUI.instance.ScoreTxt.text = string.Empty + GameUI.instance.score;
        iTween.PunchScale(GameUI.instance.ScoreTxt.gameObject,iTween.Hash("x",.5f, "y",.5f, "z",.5f, "time",0.5f));
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Stores the score under BEST2 in two-player mode and under BEST otherwise, but only when it
    /// beats the value loaded in Start.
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
        // With the agent off, the direct position writes below are not fought by navigation. The
        // agent is re-enabled once the lunge ends.
        pathfinder.enabled = false;

        Vector3 originalPosition = transform.position;
        Vector3 dirToTarget = (target.position - transform.position).normalized;
        // Lunge point is myCollisionRadius short of the target's centre along the line between
        // them.
        Vector3 attackPosition = target.position - dirToTarget * (myCollisionRadius);

        float percent = 0;
        float attackspeed = 5;

        while (percent <= 1)
        {
            percent += Time.deltaTime * attackspeed;
            // 4(p − p²) is 0 at p=0, 1 at p=0.5 and 0 again at p=1, so the enemy goes out and
            // comes back. With speed 5 this takes about 0.2 s.
            float interpolation = (-Mathf.Pow(percent, 2) + percent) * 4;
            transform.position = Vector3.Lerp(originalPosition, attackPosition, interpolation);

            yield return null;
        }
        


        currentstate = State.Chasing;
        pathfinder.enabled = true;
        // Damage is dealt only after the lunge, and only if a Player-tagged object still exists.
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            Player.instance.Damage(0.3f);
            // An empty HP fill counts as death.
            if (Player.instance.PlayerHPImg.fillAmount <= 0)
            {
                
                UpdateBestScore();
                
                // With isStart false, every enemy's Update stops starting attacks.
                GameUI.instance.isStart = false;
                Player.instance.isOver = true;


                
                GameUI.instance.PlayerPref[0].SetActive(false);
                GameUI.instance.PlayerHP.SetActive(false);
                
                // Effect spawns at this enemy's position and rotation and is destroyed after 2 s.
                Destroy(Instantiate(ParticleEffect, this.transform.position, Quaternion.Euler(this.transform.eulerAngles.x, this.transform.eulerAngles.y, this.transform.eulerAngles.z)), 2);
                
                GameUI.instance.PlayerPref[1].SetActive(false);
                GameUI.instance.PlayerHP1.SetActive(false);

                // Battle mode reports this player's loss, and other modes use the single-player
                // loss.
                if (GameUI.instance.isbattle)
                {
                    GameUI.instance.Lose_Player();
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

        // Loop ends once the target is destroyed, because a destroyed Transform compares equal to
        // null.
        while(target != null)
        {
            if(currentstate == State.Chasing)
            {
                
                Vector3 dirToTarget = (target.position - transform.position).normalized;
                
                // Standoff is radii plus half the threshold, for example 0.5+0.5+0.25 = 1.25,
                // which is inside the 1.5 attack range, so arriving lets Update trigger an attack.
                Vector3 targetPosition = target.position-dirToTarget * (myCollisionRadius + targetCollisionRadius + attackDistanceThreshold / 2);
                if (currentstate == State.Chasing)
                    pathfinder.SetDestination(targetPosition);
                
            }
            // WaitForSeconds follows Time.timeScale, so path updates pause when time is scaled to
            // zero.
            yield return new WaitForSeconds(refreshRate);
        }
    }
}
