/*
 * Asks the scene's GameManager to go to the hangar when called.
 */
using UnityEngine;

public class GoToHangarButton : MonoBehaviour
{
    public void GoToHangar()
    {
        FindObjectOfType<GameManager>().GoToHangar();
    }
}
