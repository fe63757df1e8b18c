/*
 * Sets a public flag while a collider tagged Player is inside this object's trigger, and clears it
 * when one leaves.
 */
using UnityEngine;

public class CheckStraightTrigger : MonoBehaviour
{
    public bool PlayerIsNotStraight;

    void Start()
    {
        PlayerIsNotStraight= false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerIsNotStraight = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // A bool, not a count, so any Player exit clears it even if another Player-tagged
            // collider is still inside.
            PlayerIsNotStraight = false;
        }
    }
}
