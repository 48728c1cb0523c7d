using System.Collections;
using UnityEngine;

// A touchable part of the tower; touching it makes the cat climb to that floor.
public class TowerCollider : MonoBehaviour {

	public int floor;

	void OnClick() {
		var character = Character.finder.cached;
		var stateManager = character.ai.stateManager;
		// A jump in progress or an entangled cat is left alone, as for touches on the floor, and so
		// is a cat already on that floor (the jump would have nowhere to go).
		if (stateManager.currentStateName == "Jump" || stateManager.currentStateName == "Entangled"
				|| character.GetComponent<CharacterFloorLocation>().current == floor) return;
		stateManager.ChangeState("Jump", new Hashtable { { "targetFloor", floor } });
	}
}
