/*
 * Handles finish and fail triggers for the object it is attached to. "Finish" switches from the
 * Pivot camera to the cinematic camera, reports the clear and freezes this object's Rigidbody.
 * "Failed" reports failure. Start looks up the controller by name, so an object called
 * "GameController" must exist.
 */
using UnityEngine;

public class Finish : MonoBehaviour {
    public GameScript gameController;
    void Start () {
        gameController = GameObject.Find("GameController").GetComponent<GameScript>();
	}

	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        print("Name " + other.gameObject.name);
        if (other.gameObject.name == "Finish")
        {
            print("Finish");
            GameObject.Find("Cinematic Camera System").transform.GetChild(0).GetComponent<Camera>().enabled = true;
            GameObject.Find("Pivot").transform.GetChild(0).GetComponent<Camera>().enabled = false;
            gameController.Clear_Function();
            gameObject.GetComponent<Rigidbody>().isKinematic = true;

        }
        if (other.gameObject.name == "Failed")
        {
            gameController.Failed_Function();
            print("failed");
        }
    }
}
