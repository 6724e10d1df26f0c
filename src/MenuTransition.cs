/*
 * Swaps screens by deactivating From and then activating To; whichever of the two is left unset is
 * skipped.
 */
using UnityEngine;

public class MenuTransition : MonoBehaviour
{
    public GameObject From;
    public GameObject To;

    public void Go()
    {
        if(From != null)
        {
            From.SetActive(false);
        }

        if(To != null)
        {
            To.SetActive(true);
        }
    }
}
