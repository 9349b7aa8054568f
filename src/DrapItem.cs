using UnityEngine;

/// <summary>
/// A tool that follows the pointer while held and goes home when let go; the moves home are
/// TweenManager's. With an ActionObject, letting it go on TargetDrop hides the tool and starts the
/// action instead, which puts the tool back when it finishes.
/// </summary>
[RequireComponent(typeof(TweenManager))]
public class DrapItem : MonoBehaviour
{
	public GameObject[] Help2 = new GameObject[0];
	public GameObject ActionObject;
	public Collider2D TargetDrop;
	bool IsMove;

	void OnMouseDown ()
	{
		if (Time.timeScale == 0)
			return;
		IsMove = true;
		ShowHelp2 (true);
	}

	void OnMouseDrag ()
	{
		if (!IsMove)
			return;
		Vector3 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		transform.position = new Vector3 (pos.x, pos.y, transform.position.z);
	}

	void OnMouseUp ()
	{
		if (!IsMove)
			return;
		StopMove ();
		if (ActionObject != null && TargetDrop.OverlapPoint (transform.position)) {
			gameObject.SetActive (false);
			ActionObject.SetActive (true);
		} else {
			SetPosDefault_MoveEff (false);
		}
	}

	public void StopMove ()
	{
		IsMove = false;
		ShowHelp2 (false);
	}

	void ShowHelp2 (bool show)
	{
		foreach (GameObject help in Help2)
			if (help != null)
				help.SetActive (show);
	}

	public void SetPosDefault_MoveEff (bool des)
	{
		GetComponent<TweenManager> ().MoveBackPositionDefault (des);
	}

	public void SetPosDefault_NotMoveEff ()
	{
		GetComponent<TweenManager> ().SetPositionDefault ();
	}
}
