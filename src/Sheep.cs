using UnityEngine;

// A sheep on the field (on the field item). It enters the state it was saved in, and refuses the
// Harvest state unless it is harvestable: Woolly, and at least timeToBeHarvestable seconds old.
public class Sheep : MonoBehaviour
{
	FieldItem _item;

	public FieldItem item
	{
		get { return _item; }
	}

	public SheepStatus status
	{
		get { return (SheepStatus)_item.status; }
	}

	public bool isHarvestable
	{
		get
		{
			return status.state == SheepState.Woolly
				&& (Field.finder.cached.now - status.birthtime).TotalSeconds >= _item.metadata.timeToBeHarvestable;
		}
	}

	void Awake()
	{
		_item = GetComponent<FieldItem>();
		_item.stateManager.stateChanging += OnStateChanging;
	}

	void Start()
	{
		// A sheep saved while being harvested had already left the field.
		if (status.state == SheepState.Harvest)
			Destroy(gameObject);
		else
			_item.stateManager.ChangeState(status.state.ToString());
	}

	void OnStateChanging(object sender, StateChangingEventArgs e)
	{
		if (e.to == SheepState.Harvest.ToString() && !isHarvestable)
			e.cancel = true;
	}
}
