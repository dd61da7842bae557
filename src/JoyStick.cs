/*
 * Turns this object into an on-screen joystick knob: a press grabs it, a drag moves it over a
 * plane facing the camera within radius of where it started, and a release snaps it back. Update
 * sends touch input on Android and iOS, and left-mouse input on other platforms, into the same
 * three handlers. The knob's start position is stored once in Start, and GetPosition reports the
 * offset from it.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour
{
    private Vector3 oldPosition;
    public GameObject cameraObject;
    	private Camera _camera;
    	private Vector3 v3Offset;
    
    	private Plane plane;
    	private Ray ray ;
    	private RaycastHit hit;
    	public float radius=3f;
    /// <summary>
    /// Finger that grabbed the knob, or -1 when none has. Touch finger ids are not negative, so
    /// moves and releases are ignored until a touch begins on this object's own collider.
    /// </summary>
    int fingerId =-1;
    public bool joystickEnabled = true;
    // Use this for initialization
    void Start()
    {
        oldPosition = transform.position;
        _camera = cameraObject.GetComponent<Camera>();
    }
    
    // Update is called once per frame
    void Update()
    {
        if(joystickEnabled) {
        if(Application.platform ==RuntimePlatform.Android  || Application.platform ==RuntimePlatform.IPhonePlayer  )
        {
            for(int i =0; i < Input.touchCount; i++)
            {
                ray = _camera.ScreenPointToRay(Input.GetTouch(i).position);
                
                // A touch takes the knob only if it begins on this object's collider. Later phases
                // of that touch are matched by finger id, even after it leaves the collider.
                if(Input.GetTouch(i).phase == TouchPhase.Began && Physics.Raycast(ray,out hit) && hit.collider != null && hit.collider.transform == transform)
                {
                    fingerId =Input.GetTouch(i).fingerId;
                    OnMouseDownEvent(Input.GetTouch(i).position);
                } 
                if(Input.GetTouch(i).phase == TouchPhase.Moved)
                {
                    if(Input.GetTouch(i).fingerId == fingerId)
                    {
                        OnMouseDragEvent(Input.GetTouch(i).position);
                    }
                }
                
                if(Input.GetTouch(i).phase  == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
                {
                    if(Input.GetTouch(i).fingerId == fingerId)
                    {
                        OnMouseUpEvent(Input.GetTouch(i).position);
                        fingerId = -1;
                    }
                }
            }
        }
        else
        {
            ray = _camera.ScreenPointToRay(Input.mousePosition);
            
            // On non-mobile platforms no raycast is done, so a left click anywhere starts a drag.
            if(Input.GetMouseButtonDown(0))
            {
                OnMouseDownEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
            }
            if(Input.GetMouseButton(0))
            {
                    OnMouseDragEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
                
            }
            if(Input.GetMouseButtonUp(0))
            {
                    OnMouseUpEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
            }
           }
       }
    }
    
    /// <summary>
    /// Scales the offset from rest so its magnitude runs from 0 to 2. With radius 3 and the knob
    /// 1.5 to the right, the result is (1,0,0).
    /// </summary>
    public Vector3 GetPosition()
    {
        return (transform.position - oldPosition) / radius * 2;
    }
    
    private void OnMouseDownEvent(Vector2 touch)
    {
        // The plane passes through the knob and faces the camera. Drag events reuse it, so a press
        // must come before them.
        plane.SetNormalAndPosition(_camera.transform.forward,transform.position);
        var ray = _camera.ScreenPointToRay(touch);
        float dist;
        plane.Raycast(ray,out dist);
        // Stores the gap between the knob's centre and the point under the pointer, so the knob
        // does not jump when it is grabbed off-centre.
        v3Offset = transform.position - ray.GetPoint(dist);
        
    }
    
    private void OnMouseDragEvent(Vector2 touch)
           {
               var ray = _camera.ScreenPointToRay(touch);
               float dist;
               plane.Raycast(ray,out dist);
               Vector3 v3Pos = ray.GetPoint(dist);
               Vector3 newPos = v3Pos + v3Offset;
               Vector3 offset = newPos - oldPosition ;
               // Clamps the distance from rest to radius. With radius 3, a drag 5 units away puts
               // the knob 3 units along the same direction.
               transform.position = oldPosition + Vector3.ClampMagnitude(offset,radius);
           }
    private void OnMouseUpEvent(Vector2 touch)
    {
        transform.position = oldPosition;
    }
}
