using Holoville.HOTween;
using UnityEngine;

public class Cloun_sensor : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		// Matches by exact GameObject name, so renaming that object stops the trigger.
		if (other.name == "Zaek")
		{
			this.anim.Play("Cloun");
			// Assigning replaces any completion callback already set on this sprite.
			this.anim.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(this.EndFrame);
		}
	}

	private void EndFrame(tk2dAnimatedSprite sprite, int n)
	{
	}

	private void Start()
	{
		this.anim = base.GetComponent<tk2dAnimatedSprite>();
	}

	public PlayerControl hero;

	private tk2dAnimatedSprite anim;
}
