using UnityEngine;

public class QuestCollision : MonoBehaviour
{
    //This sets the radius of the collider for each planet to be 17x as big as its parent's collider.
    //It allows the players to know when they're in range of a planet without inhibiting their travel in general
    void Start()
    {
        // Reads the parent's collider when this starts, so later changes to the parent radius are
        // not followed.
        gameObject.GetComponent<CircleCollider2D>().radius = gameObject.transform.parent.GetComponent<CircleCollider2D>().radius * 17;
    }
}
