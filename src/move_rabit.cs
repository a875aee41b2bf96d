using UnityEngine;
public class move_rabit : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // The speed is fixed here, so the rabbit drifts left without a public setting.
        rigidbody2D.velocity = new Vector2(-0.2f, 0);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
