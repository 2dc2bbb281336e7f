/*
 * Once a second while enabled, rebuilds each TextMesh's text so every character sits in its own
 * rich-text color tag with a random color. The text first read from each mesh is used as the
 * source.
 */
using UnityEngine;

public class RandommizeColorText : MonoBehaviour 
{

	public Color[] rndColorList;

	public TextMesh[] txtMesh;

	private string[] normalString;
	
	void AnimateColors()
	{
		// The original texts are cached on the first run, because later runs replace the text with
		// markup that must not be recolored again.
		if (normalString == null)
		{
			normalString = new string[txtMesh.Length];
			
			for (int i = 0 ; i < normalString.Length ; i++)
			{
				normalString[i] = txtMesh[i].text;
			}
		}
		
		for (int i = 0 ; i < txtMesh.Length ; i++)
		{
			string rawString = normalString[i];
			
			string newString = string.Empty;
			
			for (int j = 0 ; j < rawString.Length ; j++)
			{
				Color rndColor = new Color(Random.Range(0.1f,1f),Random.Range(0.1f,1f),
				                           Random.Range(0.1f,1f),1);
				
				string hexColor = ColorToHex(rndColor);
				
				newString = newString + "<color="+hexColor+">"+rawString[j]+"</color>";
			}
			
			txtMesh[i].text = newString;
		}
	}
	
	private string ColorToHex(Color c)
	{
		return "#" + DecimalToHex(Mathf.RoundToInt(c.r * 255)) + DecimalToHex(Mathf.RoundToInt(c.g * 255)) + DecimalToHex(Mathf.RoundToInt(c.b * 255)) + DecimalToHex(Mathf.RoundToInt(c.a * 255));
	}
 
 	/// <summary>
 	/// Pads to two hex digits, so 10 gives "0A" and 255 gives "FF".
 	/// </summary>
 	private string DecimalToHex(int v)
	{
		string hexString = v.ToString("X");
		
		if (hexString.Length == 1)
		{
			hexString = "0" + hexString;
		}
		
		return hexString;
	}
	
	void OnEnable ()
	{
		InvokeRepeating("AnimateColors", 0, 1);
	}
	
	void OnDisable()
	{
		CancelInvoke();
	}
}
