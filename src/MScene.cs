/*
 * Base scene script. An Escape key press routes to the overridable OnBack_Click, and two helpers
 * shrink a pressed control to 85% and restore it to full size.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// simple scene controller with back button
/// </summary>
public class MScene : MonoBehaviour {
	
	protected virtual void Awake(){
		
	}
	
	protected void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)){
			OnBack_Click();
		}
	}
	
	protected void FixedUpdate () {
	}
	
	/// <summary>
	/// Virtual back click
	/// </summary>
	public virtual void OnBack_Click(){
		
	}

    public virtual void ButtonScaleDown(Transform sender){
            Selectable button = sender.GetComponent<Selectable>();

            // Controls without a Selectable, or disabled ones, keep their scale, so a disabled
            // button shows no press feedback.
            if (button != null){
                if (button.interactable) {
                    sender.localScale = new Vector3(0.85f, 0.85f, 1);
                }
            }
    }

    public virtual void ButtonScaleUp(Transform sender){
        Selectable button = sender.GetComponent<Selectable>();

        if (button != null)
        {
            if (button.interactable) {
                sender.localScale = new Vector3(1f, 1f, 1);
            }
        }
    }
}
