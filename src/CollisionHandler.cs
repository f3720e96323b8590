/*
 * Ends the run on entering any trigger: it spawns a crash effect, hides the object, stops player
 * control shortly after and reloads the current scene after loadDelay seconds, while O reloads at
 * once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CollisionHandler : MonoBehaviour
{
    [SerializeField] float loadDelay = 1f;
    [SerializeField] GameObject crashVFX;
    [SerializeField] GameObject render;
    [SerializeField] GameObject adult;

    private void OnTriggerEnter(Collider other)
    {
      StartCrashSequence();
        Debug.Log("!");
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.O)){
            ReloadLevel();
        }
    }

    void StartCrashSequence()
    {
        GameObject vfx =Instantiate(crashVFX, transform.position, Quaternion.identity);
        vfx.transform.parent = adult.transform;

        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;

        // Invoke looks these methods up by name, so renaming them breaks the calls; with loadDelay
        // 1, control stops at 0.3 s and the reload follows at 1 s.
        Invoke("vanish", 0.3f);
        Invoke("ReloadLevel", loadDelay);

    }

    void vanish(){
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<PlayerControls>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;
    }


    void ReloadLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
