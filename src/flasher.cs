/*
 * Pulses the colour or opacity of whichever sprite, mesh, light or canvas group sits on the same
 * object, every frame, at a rate set by speed.
 */
using UnityEngine;

public class flasher : MonoBehaviour
{
    public float speed;
    public Color color1;
    public Color color2;


    void Update()
    {
        if (GetComponent<SpriteRenderer>())
        {
            // PingPong sweeps 0 to 1 and back, so at speed 1 a full cycle takes 2 seconds. Sprites
            // and meshes use fixed colours; color1 and color2 apply only to a Light.
            GetComponent<SpriteRenderer>().material.color = Color.Lerp(Color.grey, Color.yellow, Mathf.PingPong(Time.time * speed, 1));
        }
        if (GetComponent<MeshRenderer>())
        {
            GetComponent<MeshRenderer>().material.color = Color.Lerp(Color.red, Color.yellow, Mathf.PingPong(Time.time * speed, 1));
        }
        if (GetComponent<Light>())
        {
            GetComponent<Light>().color = Color.Lerp(color1, color2, Mathf.PingPong(Time.time * speed, 1));
        }

        if (GetComponent<CanvasGroup>())
        {
            // The canvas group fades between 40% and full opacity.
            GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.4f, 1, Mathf.PingPong(Time.time * speed, 1));
        }
    }
}
