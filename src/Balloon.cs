/*
 * Bobs three sprites up and down each frame on sine waves 10 units high, one cycle every two
 * seconds, with each sub sprite lagging a further tenth of pi.
 */
using UnityEngine;

public class Balloon : MonoBehaviour
{
	public UISprite main;

	public UISprite sub1;

	public UISprite sub2;

	public StateManager iconStateManager;

	private void Update()
	{
		float num = Mathf.PI * Time.time;
		main.transform.localPosition = new Vector3(0f, Mathf.Sin(num) * 10f);
		sub1.transform.localPosition = new Vector3(0f, Mathf.Sin(num + Mathf.PI / 10f) * 10f);
		sub2.transform.localPosition = new Vector3(0f, Mathf.Sin(num + Mathf.PI * 2f / 10f) * 10f);
	}
}
