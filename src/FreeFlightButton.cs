/*
 * Starts free flight through the scene's GameManager when clicked.
 */
using UnityEngine;

public class FreeFlightButton : MonoBehaviour
{
    public void OnClick()
    {
        FindObjectOfType<GameManager>().PlayFreeFlight();
    }
}
