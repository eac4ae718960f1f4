using UnityEngine;

public class ACbullet : MonoBehaviour {

    public Transform targetLocked;
    public float MuzzleVelocity = 100;
    static int active;

    void OnEnable()
    {
        // While any of these projectiles is active, the whole game runs at one hundredth speed.
        // Disabling the last one puts time back to normal.
        active++;
        Time.timeScale = 0.01f;
    }
 
    void OnDisable()
    {
        if (--active == 0) Time.timeScale = 1.0f;
    }

    void FixedUpdate()
    {
        if (GetComponent<Rigidbody>())
        {
            if (targetLocked)
            {
                Vector3 targetDirection = (targetLocked.transform.position - transform.position).normalized;
                GetComponent<Rigidbody>().velocity = targetDirection * MuzzleVelocity;
            }
            // Faces the direction of travel every physics step, whether or not a target is locked.
            transform.forward = GetComponent<Rigidbody>().velocity.normalized;
        }
    }
}
