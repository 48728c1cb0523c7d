using System;
using System.Collections;
using UnityEngine;

// The sheep grows its wool ("Growing" animation) until it is harvestable ("Woolly" animation). The
// item's timeScale (a fever) makes it age faster.
public class SheepWoollyState : MonoBehaviour, IState
{
	Sheep _sheep;
	bool _harvestable;

	public void OnEnter(Hashtable parameters)
	{
		_harvestable = _sheep.isHarvestable;
		PlayAnimation();
	}

	public void OnExit()
	{
	}

	void Awake()
	{
		_sheep = GetComponentInParent<Sheep>();
	}

	void Update()
	{
		// Moving the birth time back ages the sheep by timeScale seconds per second.
		_sheep.status.birthtime -= TimeSpan.FromSeconds(Time.deltaTime * (_sheep.item.timeScale - 1));
		if (_sheep.isHarvestable != _harvestable)
		{
			_harvestable = !_harvestable;
			PlayAnimation();
		}
	}

	void PlayAnimation()
	{
		_sheep.item.animator.PlayAnimation(_harvestable ? "Woolly" : "Growing", true);
	}
}
