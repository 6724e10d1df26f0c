/*
 * Target that adds a map landmark when it starts. When a missile strikes it, it reports to the
 * parent CombatCondition, hides itself, plays its sound and removes its landmark.
 */
using UnityEngine;

public class CombatTarget : MonoBehaviour
{
	private void Start()
	{
		AddMapIcon();
	}
        public AudioSource _sound;
	private string _name = string.Empty;
	private const string _nameTag = "Target_";

	private void AddMapIcon()
	{
        Mission mission = this.GetComponentInParent<Mission>();
        if(mission == null)
			return;
            // The random suffix gives each target its own landmark ID; without a parent Mission,
            // _name stays empty and the hit also removes nothing.
            _name = _nameTag + Random.value;
            mission.AddLandMark(_name, this.transform.position, MissionType.Deliver);
		
	}

	private void OnCollisionEnter(Collision col)
	{
		if(col.collider.GetComponent<MissileScript>() != null)
		{
			GetComponentInParent<CombatCondition>().DestroyTarget();
			this.gameObject.SetActive(false);

            if (_sound != null)
            {
                _sound.Play();
            }
            

			Mission mission = this.GetComponentInParent<Mission>();
			if(mission != null)
				mission.RemoveLandMark(_name);
		}
	}
}
