/*
 * Lets one finger drag a piece. On drag start, a ray from the touch point tests layer 10, and if
 * the hit renderer's material name equals this object's, that transform becomes dragObj and the
 * finger index is stored. Drag and drag-end events from the same finger keep placing dragObj at
 * the clamped touch point, and drag end clears the index. Handlers are attached in OnEnable and
 * detached in OnDisable.
 */
using UnityEngine;

public class MoveCatcher : MonoBehaviour
{
    public Transform dragObj;
    public string dragObjMaterialName;
	
	/// <summary>
	/// Read once when the component is created, so later screen size changes are not seen.
	/// </summary>
	float screenWidth = Screen.width;
    int currentDragIndex = -1;
    void OnEnable()
    {
        IT_Gesture.onDraggingStartE += OnDraggingStart;
        IT_Gesture.onDraggingE += OnDragging;
        IT_Gesture.onDraggingEndE += OnDraggingEnd;
    }

    void OnDisable()
    {
        IT_Gesture.onDraggingStartE -= OnDraggingStart;
        IT_Gesture.onDraggingE -= OnDragging;
        IT_Gesture.onDraggingEndE -= OnDraggingEnd;
    }
		
	void Update()
	{
	}

	void OnDraggingStart(DragInfo dragInfo)
	{
	    var fingerPos = dragInfo.pos;
	
	    //create 2D ray from touch position into screen
	    var ray = Camera.main.ScreenPointToRay(fingerPos);
	    RaycastHit hit;
	    //Detect if you hit the collider
	
	    //Mask3D = 1024
	    int mask3D = 1 << 10;
	    if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask3D))
	    {
	        if (hit.collider.transform)
	        {
	            dragObjMaterialName = hit.collider.GetComponent<Renderer>().material.name;
	
	            if (dragObjMaterialName == transform.GetComponent<Renderer>().material.name)
	            {
	            	//Remove clone and (instance) from the name
	            	dragObjMaterialName = dragObjMaterialName.Remove(dragObjMaterialName.Length - 15);
	            
	                dragObj = hit.collider.transform;
	                ObjToCursor(dragInfo);
	                currentDragIndex = dragInfo.index;
	            }
	        }
	    }
	}
	
    void OnDragging(DragInfo dragInfo)
    {
        // Ignores other fingers so a second touch cannot move the piece.
        if (dragInfo.index == currentDragIndex)
        {
            ObjToCursor(dragInfo);
        }
    }

    void ObjToCursor(DragInfo dragInfo)
    {
	    float x = Mathf.Clamp(dragInfo.pos.x, 20, (screenWidth - 20));
	    float y = Mathf.Clamp(dragInfo.pos.y, 100, 600);
	
	    // Clamped y gives screen y 200 to 700; for example, touch (5, 50) becomes (20, 200) at
	    // depth 20.
	    var screenPos = new Vector3(x, y+100, 20);
	    var worldPos = Camera.main.ScreenToWorldPoint(screenPos);
	    dragObj.position = worldPos;
    }

    void OnDraggingEnd(DragInfo dragInfo)
    {
        if (dragInfo.index == currentDragIndex)
        {
            currentDragIndex = -1;
            ObjToCursor(dragInfo);
        }
    }
}
