/*
 * Turns the left mouse button's state, polled in LateUpdate, into start, move, long-press and end
 * callbacks that subclasses implement. A touch starts on the first frame the button is held, moves
 * on each later held frame, and ends on the first frame it is released, when its state is reset. A
 * long press fires at most once per touch, and its touch type reaches later move callbacks.
 * Helpers convert screen points to world space and raycast to find touched objects.
 */
using UnityEngine;

public abstract class TouchHandler : MonoBehaviour {

	
	public enum ScreenTouchType{
		TouchNormal,
		TouchLong,
	}
	
	
	[SerializeField] protected Camera cam;

	private bool touchStarted = false;
	private bool touchIsMoving = false;
	private bool touchEnded = false;
	
	private float touchStartTime;
	private float duration;
	
	public bool isTouchMovedConstantlyCalled = false;
	
	private Vector3 initialMousePos = Vector3.zero;
	private Vector3 currMousePos = Vector3.zero;
	private Vector3 prevMousePos = Vector3.zero;
	
	private Vector3 deltaMove = Vector3.zero;
	
	
	/// <summary>
	/// Zero is TouchNormal, the first enum member.
	/// </summary>
	ScreenTouchType touchType = 0;
	
	
	
	/// <summary>
	/// Compared against Input.mousePosition distances, so it is in screen pixels.
	/// </summary>
	[SerializeField] protected float touchLongSensitivity = 20f;
	/// <summary>
	/// Left at zero, a long press fires on the first held frame after the start frame if the
	/// pointer is still within the sensitivity radius.
	/// </summary>
	[SerializeField] protected float touchLongTriggTime;
	private bool touchLongIsDone = false;
	
	protected abstract void OnTouchStart(Vector3 tapPositon, ScreenTouchType touchType);
	protected abstract void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType);
	protected abstract void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType touchType);
	
	/// <summary>
	/// Default is a no-op, so subclasses override it only if they need long presses.
	/// </summary>
	protected virtual void OnTouchLong(){}
	
	
	public ScreenTouchType TouchType
	{ 
		get{
			return touchType;
		}
		set{
			touchType = value;
		}	
	}
	
	public Vector3 ConvertScreenToWorld(Vector3 tapPosition)
	{
		return cam.ScreenToWorldPoint(tapPosition);
	}
	
	public GameObject GetTouchedGameObj(Vector3 tapPosition)
	{
		if(cam != null)
		{
			RaycastHit hit;
			
			// The ray reaches twice the camera's far clip distance.
			if(Physics.Raycast(cam.ScreenPointToRay(tapPosition), out hit, cam.far*2))
			{
				return hit.transform.gameObject;
			}
			return null;
		}
		return null;
	}
	
	public GameObject[] GetTouchedGameObjs(Vector3 tapPosition)
	{
		if(cam != null)
		{
			RaycastHit[] hit;
			// Casts from tapPosition taken as a world point straight along +Z, not along a camera
			// ray as GetTouchedGameObj does.
			hit = Physics.RaycastAll(tapPosition, Vector3.forward, cam.far*2f);
			
			if(hit.Length > 0)
			{
				GameObject[] retGameObj = new GameObject[hit.Length];
				
				for(int i =0;i<hit.Length;++i)
				{
					retGameObj[i] = hit[i].transform.gameObject;
				}
				
				return retGameObj;
			}
			// No hits gives null rather than an empty array.
			return null;
		}
		return null;
	}
	
	public Camera Cam
	{
		get{return cam;}
		set{cam = value;}	
	}
	
	private void LateUpdate()
	{
		
		currMousePos = Input.mousePosition;
		duration = Time.time - touchStartTime;
		// On the first moving frame prevMousePos still holds the start position, so the delta is
		// the movement since the start frame.
		deltaMove = currMousePos - prevMousePos;
		
		if(Input.GetMouseButton(0) && !touchStarted)
		{
			currMousePos = Input.mousePosition;
			
			touchStarted = true;
			
			prevMousePos = currMousePos;
			initialMousePos = currMousePos;
			
			touchStartTime = Time.time;
			
			OnTouchStart(currMousePos, touchType);
		}
		else if(Input.GetMouseButton(0) && touchStarted)
		{
			touchIsMoving = true;
			
			SetTouchTypeAndTriggerEvent();
			
			// Updated after deltaMove is computed, so each later delta covers one frame.
			prevMousePos = currMousePos;
			
			// With the flag set, OnTouchMoved runs on every held frame, even when the pointer is
			// still; otherwise only on frames where it moved.
			if(isTouchMovedConstantlyCalled)
			{
				OnTouchMoved(currMousePos, deltaMove, duration,  touchType);
			}
			else
			{
				if(deltaMove != Vector3.zero)
				{
					OnTouchMoved(currMousePos, deltaMove, duration,  touchType);
				}	
			}
		}
		else if(!Input.GetMouseButton(0))
		{
			if(touchStarted || touchIsMoving)
			{
				// The reset runs before OnTouchEnd, so the end callback always receives
				// TouchNormal.
				ResetAllVarOnTouchEnd();
				OnTouchEnd(currMousePos, duration, touchType);
			}
		}
	}
	
	
	private void SetTouchTypeAndTriggerEvent()
	{
		
		float resDistFromInitPoint = Vector3.Distance(initialMousePos, currMousePos);
		
		//if resultant distance from touch start pos is less and thershold
		if(!touchLongIsDone && resDistFromInitPoint <= touchLongSensitivity && duration >= touchLongTriggTime)
		{
			touchType = ScreenTouchType.TouchLong;
			OnTouchLong();
			touchLongIsDone = true;
		}
		
	}
	
	
	private void ResetAllVarOnTouchEnd()
	{
		touchStarted = false;
		touchIsMoving = false;
		touchLongIsDone = false;
		
		touchType = ScreenTouchType.TouchNormal;
		
		prevMousePos = Vector3.zero;
		initialMousePos = Vector3.zero;
	}
	
	public bool IsTouchMovedConstantlyCalled
	{
		get{return isTouchMovedConstantlyCalled;}
		set{isTouchMovedConstantlyCalled = value;}	
	}
}
