/*
 * Plays the "Cloun" animation on this object's tk2d sprite when a collider named "Zaek" enters its
 * trigger.
 */
using Holoville.HOTween;
using UnityEngine;

public class Cloun_sensor : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.name == "Zaek")
		{
			anim.Play("Cloun");
			anim.animationCompleteDelegate = EndFrame;
		}
	}

	private void EndFrame(tk2dAnimatedSprite sprite, int n)
	{
	}

	private void Start()
	{
		// Caches the sprite component that OnTriggerEnter plays and attaches its completion
		// callback to.
		anim = GetComponent<tk2dAnimatedSprite>();
	}

	public PlayerControl hero;

	private tk2dAnimatedSprite anim;
}
