/*
 * Collectible star: when a helicopter touches it, it unlocks star 1 for the current mission and
 * pays that star's gold only the first time. It then hides itself and plays its sound.
 */
using UnityEngine;


public class Star : MonoBehaviour
{
    public AudioSource _sound;
	private void OnTriggerEnter(Collider other)
	{
		if(other.GetComponentInParent<HelicopterDynamics>() == null)
			return;

		var gameManager = FindObjectOfType<GameManager>();

		// Check if first time
		if(!gameManager.GetProgress().IsStarUnlocked(gameManager.CurrentMission, 1))
			gameManager.GetComponent<Gold>().Add(gameManager.CurrentMissionInfo._objective2Prize);

		// Must come after the first-time check; once it has run, every later pickup counts as
		// repeated.
		gameManager.GetProgress().UnlockStar(gameManager.CurrentMission, 1);

		this.gameObject.SetActive(false);
        _sound.Play();
	}
}
