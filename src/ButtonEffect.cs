/*
 * Gives a clickable object press feedback: its material shows ClickedColor while held and
 * NormalColor otherwise, and a click sound plays on both press and release. A release within 0.3
 * seconds of the press calls "Action_" plus this object's name on _delegate, passing this
 * component through SendMessage when SendMyData is set.
 */
using UnityEngine;

public class ButtonEffect : MonoBehaviour {

	public MonoBehaviour _delegate;

	public Renderer renderr;
	public Color NormalColor;
	public Color ClickedColor;
	Material mat;
	
	public bool SendMyData;
	
	// Use this for initialization
	void Start ()
	{
		if (renderr == null)
			renderr = renderer;
		
		mat = renderr.material;
		mat.color = NormalColor;
	}
	
	public void PlaySound()
	{
		if (SoundSingleTon.isSoundOn)
			AudioSource.PlayClipAtPoint(SoundSingleTon.instance.btnClickSound, Vector3.zero);
	}

	float timeBtnDown;
	
	void OnMouseDown()
	{
		mat.color = ClickedColor;
		
		PlaySound();
		
		timeBtnDown = Time.timeSinceLevelLoad;
	}

	void OnMouseUp()
	{
		mat.color = NormalColor;

		PlaySound();
		
		float timeHeld = Time.timeSinceLevelLoad - timeBtnDown;
		
		if (timeHeld < 0.3f)
		{
			if (SendMyData)
				_delegate.SendMessage("Action_"+name, this);
			else
				_delegate.Invoke("Action_"+name, 0.0f);
		}
		
	}
	
	void OnDisable()
	{
		// Reset All the values to default.
		if (mat)
			mat.color = NormalColor;
	}
}
