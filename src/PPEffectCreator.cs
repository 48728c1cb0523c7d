using UnityEngine;

// Shows the PP just gained as a label ("+10 PP") that rises for a second from the character, or
// from the given position, and then goes away.
public class PPEffectCreator : MonoBehaviour {

	public void CreateEffect(int amount) {
		CreateEffect(amount, transform.position);
	}

	public void CreateEffect(int amount, Vector3 position) {
		var obj = (GameObject)Instantiate(Resources.Load("PP Effect", typeof(GameObject)));
		obj.transform.parent = UIRoot.list[0].transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.position = position + Vector3.up * 0.2f;
		obj.GetComponentInChildren<UILabel>().text = string.Format("+{0:N0} PP", amount);
		iTween.MoveTo(obj, iTween.Hash("position", obj.transform.position + Vector3.up * 0.2f, "time", 1f));
		Destroy(obj, 1f);
	}
}
