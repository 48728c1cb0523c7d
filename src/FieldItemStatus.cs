// What a field item is, kept with the item and saved by the field settings.
public class FieldItemStatus
{
	public FieldItemMetadata metadata;
}
