/*
 * Watches the car's contacts and triggers. Resting against a "Collide" surface for over 1.5
 * seconds, or entering a "Failed" trigger, reports failure to GameScript. A "Trigger" checkpoint
 * records a respawn pose, and "Finish" freezes the car and starts the end cinematic. GameScript
 * reads the static canRespawn flag and calls Reset to put the car back at the last recorded pose.
 */
using UnityEngine;

public class CollisionDetector : MonoBehaviour {

    public GameObject InstNew;
    /// <summary>
    /// Static, so every instance shares it, and it stays true from the first checkpoint until Start
    /// runs again.
    /// </summary>
    public static bool canRespawn;
    float t;
    bool timer;
    Vector3 spawnPos;
    Vector3 rot;
    void Start()
    {
        timer = false;
        canRespawn = false;

    }

    void Update()
    {
        if (timer)
        {
            t += Time.deltaTime;
            print("tmier " + t);
            // OnCollisionStay sets timer true on every physics step while a "Collide" object is
            // touched. Any collision exit sets t back to 0, so failure needs 1.5 s of unbroken
            // contact. The timer restarts from 0 after firing.
            if (t > 1.5f)
            {
                timer = false;
                print("Fail");
                FindObjectOfType<GameScript>().Failed_Function();
                t = 0;
            }
        }

    }
    void OnCollisionEnter(Collision other)
    {

    }
    private void OnCollisionExit(Collision other)
    {
        timer = false;
        t = 0;
    }
    void OnCollisionStay(Collision other)
    {
        print("Other gameobject tag " + other.gameObject.tag);
        if (other.gameObject.tag == "Collide")
        {
            timer = true;
            print("time");
            print("oncollision stay");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        print(" name "+other.gameObject.tag);
        if (other.gameObject.tag == "Trigger")
        {
            canRespawn = true;
            // The pose is taken from the checkpoint's first child. Before any checkpoint is
            // entered, both values stay at their zero defaults.
            spawnPos = other.gameObject.transform.GetChild(0).transform.position;
            rot = other.gameObject.transform.GetChild(0).transform.eulerAngles;
        }
        if (other.gameObject.name == "Failed")
        {
            FindObjectOfType<GameScript>().Failed_Function();
        }
        if(other.gameObject.name == "Finish")
        {
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            GameObject.Find("Cinematic Camera System").transform.GetChild(0).transform.gameObject.SetActive(true);
            GameObject.Find("Pivot").transform.GetChild(0).GetComponent<Camera>().enabled=false;
            FindObjectOfType<GameScript>().Clear_Function();
            GameObject.Find("FireWorks").transform.GetChild(0).transform.gameObject.SetActive(true);
            GameObject.Find("FireWorks").transform.GetChild(1).transform.gameObject.SetActive(true);
            GameObject.Find("FireWorks").transform.GetChild(2).transform.gameObject.SetActive(true);
            GameObject.Find("FireWorks").transform.GetChild(3).transform.gameObject.SetActive(true);
        }
    }
    public void Reset()
    {
        gameObject.transform.position = spawnPos;
        this.transform.eulerAngles = rot;
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        // Invoke calls SetKinematicFalse by name, so renaming it breaks the unfreeze. The car
        // stays kinematic for 2 scaled seconds.
        Invoke("SetKinematicFalse", 2f); 
    }
    void SetKinematicFalse()
    {
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
    }
}
