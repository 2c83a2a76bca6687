/*
 * Counts a carrot in the level and saved prefs when a Player-tagged collider enters, then destroys
 * the object once its disappear animation finishes.
 */
using UnityEngine;

public class Carrot_sensor : MonoBehaviour {
	
	public PlayerControl hero;
	public Vector3 secondAnim_pos;
	
	private tk2dAnimatedSprite anim;
	
	private void  OnTriggerEnter ( Collider other  ){
		if (other.gameObject.tag == "Player") {
			LevelManager.Instance.Carrots++;
			Prefs.Carrots++;
			anim.Play("carrot_dis");
			// The callback runs after this clip ends, so the carrot stays visible until then.
			anim.animationCompleteDelegate = EndFrame;
		}
	}
	
	private void EndFrame ( tk2dAnimatedSprite sprite , int n) {
		sprite.renderer.enabled = false;
		Destroy(sprite.gameObject);
	}	
	
	
	private void  Start (){
		anim = GetComponent<tk2dAnimatedSprite>();
		
		
	}

}
