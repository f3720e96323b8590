/*
 * Makes a target that scores on each particle hit and dies after a set time or once its health
 * runs out. Start finds the ScoreBoard and the object tagged vfx, which hit and death effects are
 * parented to, so both must exist in the scene.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{

   [SerializeField] int scoreperhit = 20;
   [SerializeField] int enemyHealth = 12;
    [SerializeField] float timer = 1000f;
    [SerializeField] GameObject enemyvfx;
    [SerializeField] GameObject enemysfx;
    [SerializeField] GameObject ouchfx;

    ScoreBoard scoreBoard;
    GameObject vfxParent;

    // Start is called before the first frame update
   void Start()
    {
        scoreBoard = FindObjectOfType<ScoreBoard>();
        vfxParent = GameObject.FindWithTag("vfx");

        // Adds a kinematic Rigidbody without gravity, so physics never moves the enemy.
        Rigidbody rb = gameObject.AddComponent<Rigidbody>();
        rb.useGravity = false;
        rb.isKinematic = true;
        // Kill runs after timer seconds even if never hit.
        Invoke("Kill", timer);
    }

    void OnParticleCollision(GameObject other){
        ProcessHit();
    }

    void ProcessHit()
    {
       Debug.Log("im hit");
       scoreBoard.IncreaceScore(scoreperhit);
       Ouch();
        // Health drops in Ouch before this check, so with enemyHealth 12 the twelfth hit takes it
        // to 0 and calls Kill.
        if(enemyHealth < 1){
            Kill();
        }
    }

    void Kill()
    {
        GetComponent<MeshRenderer>().enabled = false;
       GetComponent<Collider>().enabled = false;
       // The object is destroyed 0.3 seconds later.
       Invoke("DestroyEnemy", 0.3f);
       GameObject VFX = Instantiate(enemyvfx,transform.position, Quaternion.identity);
       Instantiate(enemysfx,transform.position, Quaternion.identity);
       VFX.transform.parent = vfxParent.transform;
       
    }

   void DestroyEnemy(){
        Destroy(gameObject);
    }

    void Ouch()
    {
        var vfx = Instantiate(ouchfx,transform.position, Quaternion.identity);
       vfx.transform.parent = vfxParent.transform;
       enemyHealth -=1;
    }
}
