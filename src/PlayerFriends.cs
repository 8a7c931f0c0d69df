using UnityEngine;

/// <summary>
/// The friends who play beside the player; GamePlayManager places them at the level's start.
/// </summary>
public class PlayerFriends : MonoBehaviour
{
	public GameObject[] friends;

	public GameObject[] GetFriendPosition ()
	{
		return friends;
	}
}
