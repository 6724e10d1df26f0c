/*
 * At start, adds 10 units per second of downward speed to a spawned water drop, regardless of
 * mass. Its collider is enabled a second later, and the drop is destroyed ten seconds after that.
 * Disabling the object stops this sequence.
 */
using System.Collections;
using UnityEngine;

public class Water : MonoBehaviour
{
    void Start()
    {
        StartCoroutine("DelayedDrop");
    }

    IEnumerator DelayedDrop()
    {
        GetComponent<Rigidbody>().AddForce(new Vector3(0, -10,0), ForceMode.VelocityChange);
        yield return new WaitForSeconds(1);
        GetComponent<Collider>().enabled = true;
        yield return new WaitForSeconds(10);
        Destroy(gameObject);
    }

    private void OnDisable()
    {
        StopCoroutine("DelayedDrop");
    }
}
