/*
 * Hides each FollowPath-tagged collider this object's trigger enters, then calls TurnPath on
 * _MoveTowardsTarget.
 */
using UnityEngine;

public class PathFollwerHandler : MonoBehaviour 
{
	public MoveTowardsTarget _MoveTowardsTarget;

	void OnTriggerEnter(Collider colinfo)
	{
		if(colinfo.CompareTag("FollowPath"))
		{
			// While inactive, the marker cannot fire this trigger again and repeat the call.
			colinfo.gameObject.SetActive(false);
			_MoveTowardsTarget.TurnPath();
		}
	}
}
