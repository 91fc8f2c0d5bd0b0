using UnityEngine;

/// <summary>
/// On the menu camera: while enabled, turns the camera about the vertical axis around the car on
/// show in the garage, MenuScript.Gari.
/// </summary>
public class CameraBehaviour : MonoBehaviour
{
    // Degrees per second.
    public float speed = 20f;

    void Update()
    {
        if (MenuScript.Gari != null)
        {
            transform.RotateAround(MenuScript.Gari.transform.position, Vector3.up, speed * Time.deltaTime);
        }
    }
}
