// Stand-ins for the player rig's scripts, absent from the first commit, that dortatecUIHolder looks up.
using UnityEngine;

/// <summary>The player's first-person controls.</summary>
public class FPSInputController : MonoBehaviour
{
	public void EnableControls(bool on) { enabled = on; }
}

/// <summary>The player's gun.</summary>
public class GunHanddle : MonoBehaviour
{
}
