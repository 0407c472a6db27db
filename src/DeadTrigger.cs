/*
 * Sets trigger to true the first time a Player-tagged collider enters; nothing here clears it.
 */
using UnityEngine;

public class DeadTrigger : MonoBehaviour
{
    public bool trigger;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player" && !this.trigger)
        {
            this.trigger = true;
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
