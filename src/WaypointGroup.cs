using UnityEngine;
using System.Collections.Generic;		// for Lists or Arrays

/// <summary>
/// This holds the child transforms of its object as an ordered waypoint path and draws that path in
/// the editor.
/// </summary>
public class WaypointGroup : MonoBehaviour {
	// An optional way to draw the path waypoints as gizmos
	[HideInInspector]
	public List<Transform> wayPoints = new List<Transform>();
	
	private Transform myTransform;
	
	
	// Initialisation
	void Start() {
		// Cache our Transform
		myTransform = transform;
		// Clear the waypoints list before refilling it from the children
		wayPoints.Clear();
				
		// Loop through the children adding their Transform to our array
		for(int i = 0; i < myTransform.childCount; ++i)
		{
			wayPoints.Add(myTransform.GetChild(i));
		}
	}
	
	
	public bool drawWaypoints = true;
	// OnDrawGizmos is called once per frame by Unity when working in the
	// editor and Gizmos are enabled.
	void OnDrawGizmos() {
		if (drawWaypoints) {
			// The list is rebuilt on every gizmo draw, so reordered or added children in the
			// editor show immediately.
			myTransform = transform;
			wayPoints.Clear();
			
			// Loop through the children adding their Transform to our array
			for(int i = 0; i < myTransform.childCount; ++i) {
				wayPoints.Add(myTransform.GetChild(i));
			}
			
			if (wayPoints != null && wayPoints.Count != 0) {
				for(int i = 0; i < wayPoints.Count; i++) {
					if (wayPoints[i] != null) {
						
						Gizmos.color = Color.green;
						Gizmos.DrawWireSphere(wayPoints[i].position, 0.3f);
						if (i != wayPoints.Count-1 && wayPoints[i+1] != null) {
							if (wayPoints.Count > 1) {
								// A red segment means a collider lies between the two waypoints. A
								// green segment means the line is clear.
								if (Physics.Linecast(wayPoints[i].position, wayPoints[i+1].position)) {
									Gizmos.color = Color.red;
									Gizmos.DrawLine(wayPoints[i].position, wayPoints[i + 1].position);
								} else {
									Gizmos.color = Color.green;
									Gizmos.DrawLine(wayPoints[i].position, wayPoints[i + 1].position);
								}
							}
						}
					}
				}
			}
		}
	}
}
