/*
 * Scrolls the texture of this renderer's shared material upward at _speed texture units per
 * second, and puts the offset back to zero when the application quits.
 */
using UnityEngine;

public class AnimateBeaconTexture : MonoBehaviour
{
	public float _speed = 1;

	private Material _mat = null;
	private Vector2 _offset = Vector2.zero;

	private void Start()
	{
		// The shared material is used by every renderer that has it, so all of them scroll
		// together, and the reset on quit restores its offset.
		_mat = this.GetComponent<MeshRenderer>().sharedMaterial;

		_offset = _mat.mainTextureOffset;
	}

	private void Update()
	{
		_offset.y += Time.deltaTime * _speed;
		_mat.mainTextureOffset = _offset;
	}

	private void OnApplicationQuit()
	{
		_mat.mainTextureOffset = Vector2.zero;
	}
}
