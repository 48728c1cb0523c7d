using UnityEngine;

// The cat tower; floorPoints[n - 1] is where the cat sits on floor n.
public class Tower : MonoBehaviour {

	public static readonly ComponentFinderWithTag<Tower> finder = new ComponentFinderWithTag<Tower>("Tower");

	public Transform[] floorPoints;
}
