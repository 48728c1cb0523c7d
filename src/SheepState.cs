// A sheep grows its wool while Woolly (harvestable once timeToBeHarvestable has passed since its
// birth), then leaves the field in Harvest. The names are those of the field item's states and are
// saved.
public enum SheepState
{
	Woolly,
	Harvest
}
