/*
 * Any collision counts a hit on Breakout, then destroys this block.
 */
using UnityEngine;

public class Block : MonoBehaviour
{
	void OnCollisionEnter2D()
	{
		Breakout.Instance.HitBlock();
		Destroy(gameObject);
	}
}
